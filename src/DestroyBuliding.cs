/*
 * Collapses this object on start: the Rigidbodies on each child and on the object itself stop
 * being kinematic so physics takes over, then the sound and dust start.
 */
using UnityEngine;

public class DestroyBuliding : MonoBehaviour
{
	public GameObject partsParent;
	public GameObject[] parts;
	public GameObject cutScenecamear;
	public AudioSource destructionSound;
	public GameObject dustParticles;
	void Start()
	{
		partsParent = this.gameObject;
		SceneActive ();
	}

	public void SceneActive()
	{
		PartsDestroyed ();
		destructionSound.Play ();
		dustParticles.SetActive (true);
	}

	public void PartsDestroyed()
	{
		parts = new GameObject[partsParent.transform.childCount];
		for (int i = 0; i < partsParent.transform.childCount; i++) 
		{
			parts [i] = partsParent.transform.GetChild (i).gameObject;
			parts [i].GetComponent<Rigidbody> ().isKinematic = false;
			// This sits inside the loop, so with no children the parent's Rigidbody stays
			// kinematic.
			partsParent.GetComponent<Rigidbody>().isKinematic = false;
		}
	}
}
