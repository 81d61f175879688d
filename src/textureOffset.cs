/*
 * Jitters the material's main texture offset. Every 0.02 s the value grows by 8% and is written to
 * both axes, and on the tenth step it drops back to the first value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class textureOffset : MonoBehaviour {

	public float scrollSpeed = 0.001f,InitialscrollSpeed;
	public Renderer rend;
	void Start () {

		rend = GetComponent<Renderer> ();
		StartCoroutine (TextureRepeat ());
	}
	IEnumerator TextureRepeat(){
		for (int i = 0; i < 10; i++) {
			yield return new WaitForSeconds (0.02f);
			scrollSpeed = scrollSpeed + scrollSpeed * 0.08f;
			if (i == 0) {
				InitialscrollSpeed = scrollSpeed;
			} else if (i == 9) {
				// Resetting i keeps the loop from ever reaching 10, so it repeats forever.
				// Starting from 0.001, the offset climbs from 0.00108 to about 0.0020, then drops
				// back.
				i = 0;
				scrollSpeed = InitialscrollSpeed;
			}
			rend.material.SetTextureOffset ("_MainTex", new Vector2 (scrollSpeed, scrollSpeed));
		}
	}
}
