/*
 * While anything stays in this trigger, a bucket tilted past 30 degrees with arrow3 past 60 fills
 * the hand with sand. The first time, it also hides the joystick, sets the GameManager's trigger
 * flag and input, and shrinks this trigger, then restores the joystick and flag five seconds
 * later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Escavator_Hand_Sand_Detector : MonoBehaviour
{
	public GameObject inHandSand;
	public GameObject DumpingTrigger;
	public bool once;
	public bool turn_on_hand_dumper_Script;
	public CarControllerEX currentController;
    public GameManager gm;
	public GameObject arrow3;
	public GameObject bucket;
    public GameObject joysticControl;

	void Start()
	{
		currentController = FindObjectOfType<CarControllerEX>();
	}

	void OnTriggerStay(Collider col)
	{
		// Passes only while an active object named Rear Bucket exists.
		if (GameObject.Find ("Rear Bucket") == true) 
		{
			if (inHandSand.activeInHierarchy == false) 
			{
				// localEulerAngles run from 0 to 360, so a slight negative tilt reads near 360 and
				// passes.
				if (bucket.transform.localEulerAngles.x > 30) 
				{
					if (arrow3.transform.localEulerAngles.x > 60) 
					{
						if (once == false) 
						{
                            joysticControl.SetActive(false);
                            gm.inTrigger = true;
                            gm.xInput = -0.60f;
							print ("hand");
							once = true;
							transform.localScale = new Vector3 (transform.localScale.x - 0.5f, transform.localScale.y - 0.5f, transform.localScale.z - 0.5f);
							StartCoroutine ("DelayUnlocking");
						}
						inHandSand.SetActive (true);
						if (turn_on_hand_dumper_Script == true) 
						{
							DumpingTrigger.GetComponent<Hand_Over_Dump_Truck> ().enabled = true;

						}
					}
				}
			}
		}
	}
    IEnumerator DelayUnlocking()
    {
        yield return new WaitForSeconds(5);
        joysticControl.SetActive(true);
        gm.inTrigger = false;
    }
}
