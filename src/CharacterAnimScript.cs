/*
 * When this object is tagged Passenger, any trigger contact plays its death animation; 2.5 seconds
 * later the level fails and the object is destroyed.
 */
using UnityEngine;
using System.Collections;

public class CharacterAnimScript : MonoBehaviour {

	void OnTriggerEnter (Collider other)
	{
		if (this.gameObject.tag == "Passenger") 
		{
			this.gameObject.GetComponent<Animation> ().Play ("death");
			StartCoroutine ("DestroyChar");
		}
	}



	IEnumerator DestroyChar()
	{
		yield return new WaitForSeconds (2.5f);
        Gameplay_Script_Handler.gsh.level_fail_dailoug();
		Destroy (this.gameObject);
	}
}
