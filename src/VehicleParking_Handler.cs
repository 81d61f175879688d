/*
 * Fills a shared parking bar while the player stays inside this spot and reports the park once the
 * bar is full. Entering shows the bar, and leaving empties and hides it.
 */
using UnityEngine;
using UnityEngine.UI;
public class VehicleParking_Handler : MonoBehaviour {
	[Header(header:"--- Vehicle Parking Checker ---")]
	public	bool carParking,truckParking,planeParking;
	[Header(header:"--- Final Parking Spot? ---")]
	public 	bool isFinal;
	bool parkingFiller,levelCompleted,isCar,isPlane;
	public	bool nextSpawnPlane;
	bool isParked;

	void OnTriggerEnter(Collider col){
		if (col.CompareTag ("Player")) {
			Gameplay_Script_Handler.gsh.parkingFiller.SetActive (true);
		}
	}
	void OnTriggerExit(Collider col){
		if (col.CompareTag ("Player")) {
			Gameplay_Script_Handler.gsh.parkingFiller.GetComponent<Image> ().fillAmount = 0;
			Gameplay_Script_Handler.gsh.parkingFiller.SetActive (false);
		}
	}
	void OnTriggerStay(Collider col){
		if (col.CompareTag ("Player")) {
			// Each physics step inside adds 0.009, so about 112 steps fill the bar, roughly 2.2 s
			// at the default 0.02 s fixed step. isParked makes the report happen once, and a
			// non-final spot then disables itself and clears the bar.
			if (Gameplay_Script_Handler.gsh.parkingFiller.GetComponent<Image> ().fillAmount == 1 && !isParked) {
				if (isFinal) {
					Gameplay_Script_Handler.gsh.VehicleParked (true);
				} else {
					Gameplay_Script_Handler.gsh.VehicleParked (false);
					gameObject.SetActive (false);
					Gameplay_Script_Handler.gsh.parkingFiller.GetComponent<Image> ().fillAmount = 0;
					Gameplay_Script_Handler.gsh.parkingFiller.SetActive (false);
				}
				isParked = true;
			} else {
				Gameplay_Script_Handler.gsh.parkingFiller.GetComponent<Image> ().fillAmount += 0.009f;
			}
		}
	}
}
