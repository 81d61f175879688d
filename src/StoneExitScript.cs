/*
 * Each object tagged Cube that leaves this trigger adds 0.076 to the shared task bar. When the bar
 * reads full, the gameplay buttons hide and the level completes 2 s later.
 */
using System.Collections;
using UnityEngine;

public class StoneExitScript : MonoBehaviour {

	void OnTriggerExit (Collider col) {
		if (col.gameObject.tag == "Cube") {
			Gameplay_Script_Handler.gsh.TaskFiller.GetComponent<UnityEngine.UI.Image> ().fillAmount += 0.076f;
			if (Gameplay_Script_Handler.gsh.TaskFiller.GetComponent<UnityEngine.UI.Image> ().fillAmount == 1f) {
				StartCoroutine (delayed_levelComplete ());
			}
		}
	}

	IEnumerator delayed_levelComplete(){
		Gameplay_Script_Handler.gsh.hide_all_game_play_buttons ();
		yield return new WaitForSeconds (2f);
		Gameplay_Script_Handler.gsh.level_complete_dailoug();
	}
}
