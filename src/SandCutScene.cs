/*
 * Times a short sequence from scene start: dust particles appear at 6 s, the sand in the truck
 * appears at 7 s, and both hide again at 11 s.
 */
using System.Collections;
using UnityEngine;

public class SandCutScene : MonoBehaviour {
	public GameObject sandIntruck;
	public GameObject dustParticles;
	void Start () {
		StartCoroutine (DustParticles ());
	}

	IEnumerator DustParticles(){
		yield return new WaitForSeconds(6f);
		dustParticles.SetActive (true);
		yield return new WaitForSeconds (1f);
		sandIntruck.SetActive (true);
		yield return new WaitForSeconds (4f);
		dustParticles.SetActive (false);
		sandIntruck.SetActive (false);
	}
}
