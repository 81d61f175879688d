/*
 * When a trigger tagged sandpatch enters, it is destroyed, and both the shared static count and
 * this collector's own count go up. The own count is shown in the text and also picks which bucket
 * sand object to reveal.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SandPatchCollector : MonoBehaviour {
	public GameObject[] sandInBucket;
	public int sandPatchNo;
	public Text sandObjtext;
	void OnTriggerEnter(Collider other){
		if (other.CompareTag("sandpatch")) {
			Destroy (other.gameObject);
			SandPatchCounter.countersand++;
			sandPatchNo++;
			sandObjtext.text = sandPatchNo.ToString ();
			// Only a shared count of exactly 5 starts completion, and the level dialog follows 3 s
			// later.
			if (SandPatchCounter.countersand == 5) {
				StartCoroutine (DelayLevelComplete());
			}
			sandInBucket [sandPatchNo].SetActive (true);
		}
	}
	IEnumerator DelayLevelComplete(){
		yield return new WaitForSeconds (3f);
		Gameplay_Script_Handler.gsh.level_complete_dailoug ();
	}
}
