/*
 * The player entering this sand fails the level after 3 s, but only while GameConstant.vehicleNo
 * is 3.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class sandTriger : MonoBehaviour {

	void OnTriggerEnter (Collider other) {
		if(other.gameObject.tag.Equals("Player") && GameConstant.vehicleNo == 3){
			StartCoroutine (DelayLevelfailed());
		}
	}
	IEnumerator DelayLevelfailed(){
		yield return new WaitForSeconds (3f);
		Gameplay_Script_Handler.gsh.level_fail_dailoug ();
	}
}
