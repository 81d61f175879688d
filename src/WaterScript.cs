/*
 * When the player enters the water, a splash overlay shows for 3 s. In parallel, the level fail
 * dialog opens after the same 3 s.
 */
using System.Collections;
using UnityEngine;

public class WaterScript : MonoBehaviour {
	public GameObject waterSplashUI;
	IEnumerator DelayLevelfailed(){
		yield return new WaitForSeconds (3f);
		Gameplay_Script_Handler.gsh.level_fail_dailoug ();
	}
	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag.Equals("Player")){
		StartCoroutine (hideSplashUI());
		StartCoroutine (DelayLevelfailed ());
		}
	}
	IEnumerator hideSplashUI(){
		waterSplashUI.SetActive (true);
		yield return new WaitForSeconds (3f);
		waterSplashUI.SetActive (false);
	}
}
