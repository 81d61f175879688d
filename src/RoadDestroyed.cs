/*
 * Breaks a road piece when an object tagged Buffle enters its trigger. Each child in turn becomes
 * non-kinematic, adds 0.08 to TaskFiller's fill and is hidden 2 s later. The level completes once
 * the fill is exactly 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class RoadDestroyed : MonoBehaviour {

	public GameObject partsParent;
	public GameObject[] parts;
	bool isDestroyed;

	void Start () {
		partsParent = gameObject;
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.CompareTag ("Buffle") && !isDestroyed) {
			// Only the first entry starts the breaking, so each piece fills the bar once.
			isDestroyed = true;
			StartCoroutine (PartsDestroyed());
		}
	}

	IEnumerator PartsDestroyed()
	{
		parts = new GameObject[partsParent.transform.childCount];
		for (int i = 0; i < partsParent.transform.childCount; i++) {
			parts[i] = partsParent.transform.GetChild(i).gameObject;
			parts [i].GetComponent<Rigidbody> ().isKinematic = false;
			partsParent.GetComponent<Rigidbody> ().isKinematic = false;

			Gameplay_Script_Handler.gsh.TaskFiller.GetComponent<Image>().fillAmount += 0.08f;

			yield return new WaitForSeconds (2.0f);
            parts[i].SetActive(false);

        }


        // Image.fillAmount is clamped to 0..1, so twelve pieces give about 0.96 and a thirteenth
        // clamps the fill to 1.
        if(Gameplay_Script_Handler.gsh.TaskFiller.GetComponent<Image>().fillAmount == 1)
        {
            StartCoroutine(delayed_levelComplete());
        }

    }

	IEnumerator delayed_levelComplete()
	{
		Gameplay_Script_Handler.gsh.hide_all_game_play_buttons();
		yield return new WaitForSeconds (5.0f);
		Gameplay_Script_Handler.gsh.level_complete_dailoug();
	}


}
