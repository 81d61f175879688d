/*
 * While the shared handler reports a box picked, touching a parking-tagged trigger completes the
 * level at once, and touching a base-tagged one fails it two seconds later.
 */
using UnityEngine;
using System.Collections;

public class BoxPickUpTriger : MonoBehaviour {

	void OnTriggerEnter(Collider col)
	{
        if (Gameplay_Script_Handler.gsh.isBoxPicked == true)
        {
            if (col.tag == "parking")
            {
                Gameplay_Script_Handler.gsh.level_complete_dailoug();
            }
            else if (col.tag == "base")
            {
                StartCoroutine(BoxDropEvent());
            }
        }
	}

	IEnumerator BoxDropEvent()
	{
		if (SoundManager_Script._instance != null)
		{
		}
		yield return new WaitForSeconds (2f);
        Gameplay_Script_Handler.gsh.level_fail_dailoug();
	}
}
