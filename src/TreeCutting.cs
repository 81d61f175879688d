/*
 * Runs a tree-cutting cutscene when the player enters the trigger. It stops the vehicle and hides
 * it, plays an arrow animation and a fade, then swaps the dead tree for a carried tree and then a
 * falling tree. After about 7.5 s it restores the vehicle and shows the next point. Each run adds
 * one to a static tree count shared with other triggers.
 */
using System.Collections;
using UnityEngine;

public class TreeCutting : MonoBehaviour {
	public int selectedLevel_Prefs;
	public GameObject cutscene;
	public GameObject treeInHand;
	public GameObject treeInHandfalling;
	public GameObject deadtree;
	public Animation Arrow;
	public GameObject nextPoint;
	public GameObject fadeimage;
	void Start () {
		selectedLevel_Prefs = Gameplay_Script_Handler.gsh.selectedLevel_Prefs;
		
	}
	void OnTriggerEnter(Collider col){
		if (col.CompareTag ("Player")) {
			StartCoroutine (Cutscenehandler());
		}
	}
	IEnumerator Cutscenehandler(){
		GameManager.gm.GasStop ();
		cutscene.SetActive (true);
		// The level index read in Start picks which level object's vehicle is hidden here and
		// restored later.
		Gameplay_Script_Handler.gsh.totalLevels [selectedLevel_Prefs].GetComponent<LevelViewModel_Handler> ().TreeCutVehicleHide ();
		yield return new WaitForSeconds (1f);
		Arrow.Play ("arrowAnim");
		yield return new WaitForSeconds (1.5f);
		fadeimage.SetActive (true);
		yield return new WaitForSeconds (1f);
		deadtree.SetActive (false);
		fadeimage.SetActive (false);
		treeInHand.SetActive (true);
		yield return new WaitForSeconds (2f);
		treeInHandfalling.SetActive (true);
		treeInHand.SetActive (false);
		yield return new WaitForSeconds (2f);
		cutscene.SetActive (false);
		Gameplay_Script_Handler.gsh.totalLevels [selectedLevel_Prefs].GetComponent<LevelViewModel_Handler> ().TreeCutVehicleActive ();
		nextPoint.SetActive (true);
		Gameplay_Script_Handler.treeTask += 1;
		StartCoroutine (LevelCompleteDelay());
		// Disabling the collider after the sequence keeps this tree from starting it again.
		GetComponent<BoxCollider> ().enabled = false;
	}

	IEnumerator LevelCompleteDelay(){
	
		// Only the run that brings the count to exactly 2 completes the level, 2 s later.
		if(Gameplay_Script_Handler.treeTask == 2){	
			yield return new WaitForSeconds(2f);
			Gameplay_Script_Handler.gsh.level_complete_dailoug ();
		}

	
	}
}
