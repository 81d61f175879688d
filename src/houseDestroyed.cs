/*
 * Breaks a wall apart when the player first hits it. Its child pieces and the wall itself stop
 * being kinematic so physics takes over, the shared task bar gains 0.095, a sound plays and a
 * cutscene camera runs for 3 s. One second after the cutscene, a full bar completes the level.
 */
using System.Collections;
using UnityEngine;

public class houseDestroyed : MonoBehaviour {
	public GameObject partsParent;
	public GameObject[] parts;
	public GameObject cutScenecamear;
	public AudioSource destructionSound;
	bool isDestroyed;
	
	void Start()
	{

		// Start overrides any assigned partsParent with this object, so the pieces are always its
		// own children.
		partsParent = gameObject;
	}

	void OnTriggerEnter(Collider col){
		if (col.CompareTag ("Player") && !isDestroyed) {
			// Set on the first hit, so the wall fills the bar, sounds and cuts once.
			isDestroyed = true;
			PartsDestroyed ();
			destructionSound.Play ();

			StartCoroutine (Cutscene ());
		}
	}
	public void PartsDestroyed()
	{
		parts = new GameObject[partsParent.transform.childCount];
		for (int i = 0; i < partsParent.transform.childCount; i++)
		{
			parts[i] = partsParent.transform.GetChild(i).gameObject;
			parts [i].GetComponent<Rigidbody> ().isKinematic = false;
			partsParent.GetComponent<Rigidbody> ().isKinematic = false;
		}
		Gameplay_Script_Handler.gsh.TaskFiller.GetComponent<UnityEngine.UI.Image> ().fillAmount += 0.095f;

	}

	IEnumerator Cutscene(){
		cutScenecamear.SetActive (true);
		yield return new WaitForSeconds (3f);
		cutScenecamear.SetActive (false);
		yield return new WaitForSeconds (1f);
		if (Gameplay_Script_Handler.gsh.TaskFiller.GetComponent<UnityEngine.UI.Image> ().fillAmount == 1f) {
			Gameplay_Script_Handler.gsh.level_complete_dailoug();
		}
	}
}
