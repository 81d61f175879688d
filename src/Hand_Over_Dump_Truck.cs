/*
 * Handles dropping the bucket's load while a collider named Cube stays inside this trigger with
 * the bucket and arrow3 tilted past their thresholds. A drop into the truck adds to the task bar
 * and reveals the next sand pile, and after three piles Update empties them into the tipper. A
 * separate mud-throw path counts throws; on the third it plays the camera animation and then
 * completes the level through the gameplay handler.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Hand_Over_Dump_Truck : MonoBehaviour
{
    public GameObject sandParticles;
    public GameObject sand_InHand;
	public GameObject sandDumped_Tipper;
	public GameObject mudFall;
	public GameObject mudPatch;
    public GameObject[] sands_InDumpTruck;

    public bool inDumpTruck;
    public bool once_inStay;
    public bool once_Update;
    public int sands_InDumpTruckLength;
	public int totalTimes_inMudslide;
	public GameObject arrow3;
	public GameObject bucket;
	public Animation camAnimated;

    void Update()
    {
        if(!once_Update)
        {
			// This becomes true after the third pile, and once_Update makes the tipper swap run
			// only once.
			if (sands_InDumpTruckLength == 3) {
                once_Update = true;

				StartCoroutine( delayedTurnOff() );
			}
            
        }
    }

    void OnTriggerStay(Collider col)
    {
        if (col.transform.name.Equals("Cube") && sand_InHand.activeInHierarchy && !once_inStay)
        {
			// localEulerAngles reports values from 0 to 360, so a tilt of -10 degrees reads as 350
			// and also passes this check.
			if (bucket.transform.localEulerAngles.x > 30)
			{
				if (arrow3.transform.localEulerAngles.x > 60) {
					once_inStay = true;
					sandParticles.SetActive(true);
					StartCoroutine (delayed_spawn ());
				}
			}
        }

		if (col.transform.name.Contains("Cube") && sand_InHand.activeInHierarchy && once_inStay)
        {
			if (bucket.transform.localEulerAngles.x > 30) {
				if (arrow3.transform.localEulerAngles.x > 60) {
					once_inStay = true;
					sandParticles.SetActive(true);
					mudFall.SetActive(true);
					StartCoroutine (delayed_spawnMudThrow ());
				}
			}
		}
    }

    IEnumerator delayed_spawn()
    {
        // The trigger collider is off during the one-second wait, so no other drop starts until
        // this one finishes.
        this.gameObject.GetComponent<Collider>().enabled = false;
        yield return new WaitForSeconds(1);

		sand_InHand.SetActive(false);

        // Three drops add 1.05 in total; Image.fillAmount is kept between 0 and 1, so the bar ends
        // full.
        Gameplay_Script_Handler.gsh.TaskFiller.GetComponent<Image>().fillAmount += 0.35f;
        
        if (inDumpTruck)
        {
            // The pile count doubles as the array index, so the array needs at least three
            // entries.
            sands_InDumpTruck[sands_InDumpTruckLength].SetActive(true);
            sands_InDumpTruckLength++;
            sand_InHand.SetActive(false);
            sandParticles.SetActive(false);
        }
        
		once_inStay = false;
        this.gameObject.GetComponent<Collider>().enabled = true;
    }

	IEnumerator delayed_spawnMudThrow()
	{
		yield return new WaitForSeconds(2);
		mudFall.SetActive(false);
		sandParticles.SetActive(false);
		sand_InHand.SetActive(false);
		totalTimes_inMudslide++;
		// On the third throw once_inStay stays set, which ends the loop, and completion starts.
		if(totalTimes_inMudslide != 3)
		    once_inStay = false;
		else
        StartCoroutine(delayed_levelComplete());
    }

	IEnumerator delayedTurnOff(){
        
        yield return new WaitForSeconds(1.5f);
		sandDumped_Tipper.SetActive(true);
		for(int i=0; i<sands_InDumpTruck.Length; i++)
			sands_InDumpTruck[i].SetActive(false);

	}

	IEnumerator delayed_levelComplete()
	{
		Gameplay_Script_Handler.gsh.hide_all_game_play_buttons();
		camAnimated.Play("LevelCompleteAnim");
		yield return new WaitForSeconds(5);
		Gameplay_Script_Handler.gsh.level_complete_dailoug();
	}
}
