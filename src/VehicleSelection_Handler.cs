/*
 * Runs the vehicle picker. shownId is the vehicle on display, and every move re-evaluates the
 * arrow buttons, the stats panel and the lock state. Locks are stored in PlayerPrefs keys made of
 * Car plus the id, and unlocking spends store coins. Selecting a car opens its color picker the
 * first time; a later press saves selectedCar and loads build scene 2 after 2 s.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class VehicleSelection_Handler : MonoBehaviour {
	public int shownId;
	public float[] cameraLookAt_ZAxis;
	public GameObject rightButton,leftButton;
	public GameObject vehicleSelection_Cam;
	public GameObject selectButton;
	public GameObject carLocked,unlockButton,insufficientCoins,videoCoins,unlockCarsOnly,coinBar;
	public GameObject vehicleSelectionObject;
	public bool showStats;
	public bool inColorPicker;
	public GameObject[] vehicleStats;
	public GameObject[] colorPicker;
	public GameObject[] vehicleRev;
	public GameObject mountains,City;
	public int selectedLevel_Prefs;
	public Material citySkybox,MountainSkybox;

	public void initializeData(){
		leftRight_Button_Activity ();
		selectedLevel_Prefs = PlayerPrefs.GetInt ("Selected_level", 1);
		// Levels 6, 7, 9 and 10 get the city scenery and skybox; any other value, including the
		// default 1, gets the mountains.
		if (selectedLevel_Prefs == 6 || selectedLevel_Prefs == 7 || selectedLevel_Prefs == 9 || selectedLevel_Prefs == 10) {
			City.SetActive (true);
			mountains.SetActive (false);
			RenderSettings.skybox = citySkybox;
		} else {
			mountains.SetActive (true);
			City.SetActive (false);
			RenderSettings.skybox = MountainSkybox;
		}
	}

	private void leftRight_Button_Activity(){
		// Vehicle 0 is always treated as unlocked and never checks PlayerPrefs.
		if (shownId == 0) {
			leftButton.SetActive (false);
			carLocked.SetActive (false);
			selectButton.SetActive (true);
			unlockButton.SetActive (false);
		} else {
			leftButton.SetActive (true);
		}
		// The length of cameraLookAt_ZAxis sets how many vehicles exist, and the right arrow hides
		// at its last index.
		if(shownId == cameraLookAt_ZAxis.Length - 1){
			rightButton.SetActive (false);
		} else {
			rightButton.SetActive (true);
		}
		if (showStats) {
			showVehicleStats (shownId);	
		}
		if (shownId != 0) {
			checkCarUnlock ();
		}
	}
	void checkCarUnlock(){
		if (PlayerPrefs.GetInt ("Car" + shownId, 0) == 0) {
			carLocked.SetActive (true);
			unlockButton.SetActive (true);
			selectButton.SetActive (false);
			// Shows the store price for this id on the lock badge's first child text.
			carLocked.transform.GetChild (0).GetComponent<Text> ().text = MyStoreHandler.myStoreInstance.returnCostOfProduct (shownId).ToString ();
		} else {
			carLocked.SetActive (false);
			selectButton.SetActive (true);
			unlockButton.SetActive (false);
		}
	}
	void showVehicleStats(int vehicleId){
		for (int i = 0; i < vehicleStats.Length; i++){
			vehicleStats[i].SetActive(false);
		}
		vehicleStats[vehicleId].SetActive(true);
	}
	public void unlockCar(){
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();	
		}
		// Unlocks only when total coins cover the price: 500 coins and a price of 300 leave 200.
		// Otherwise the insufficient coins panel opens and nothing is spent.
		if (MyStoreHandler.myStoreInstance.getTotalCoins() >= MyStoreHandler.myStoreInstance.returnCostOfProduct(shownId)) {
			MyStoreHandler.myStoreInstance.setTotalCoins (MyStoreHandler.myStoreInstance.getTotalCoins () - MyStoreHandler.myStoreInstance.returnCostOfProduct (shownId));
			carLocked.SetActive (false);
			selectButton.SetActive (true);
			unlockButton.SetActive (false);
			PlayerPrefs.SetInt ("Car" + shownId, 1);
		} else {
			insufficientCoins.SetActive(true);
		}
	}
	/// <summary>
	/// This method and notOpenStore both only hide the insufficient coins panel.
	/// </summary>
	public void openStore(){
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();	
		}
		insufficientCoins.SetActive(false);
	}
	public void notOpenStore(){
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();	
		}
		insufficientCoins.SetActive(false);
	}
	public void SelectionButtonEvent(string direction){
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();	
		}
		// The old vehicle's rev audio is turned off before shownId moves, and the new one's is
		// turned on after. An unknown direction leaves the id unchanged and re-enables the same
		// source. shownId stays in range only because the arrows at each end are hidden.
		vehicleRev [shownId].GetComponent<AudioSource> ().enabled = false;
		if (direction.Equals ("Left")) {
			shownId--;
			leftRight_Button_Activity ();
		} else if (direction.Equals ("Right")) {
			shownId++;
			leftRight_Button_Activity ();
		}
		vehicleRev [shownId].GetComponent<AudioSource> ().enabled = true;
	}
	public void backVehicleSelection(){
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();	
		}
		vehicleSelectionObject.SetActive(false);
	}
	public void selectCurrentCar(){
		// The Color key is 0 until the first press for this car. That press enters the color
		// picker and sets the key to 1, so the next press loads the game.
		if (PlayerPrefs.GetInt ("Car"+shownId+" Color", 0) == 1) {
			if (SoundManager_Script._instance != null) {
				SoundManager_Script._instance.buttonClickSound ();	
			}
			PlayerPrefs.SetInt ("selectedCar", shownId);
			StartCoroutine (delayedSceneStart ());
		} else {
			inColorPicker = true;
			leftButton.SetActive (false);
			rightButton.SetActive (false);
			videoCoins.SetActive (false);
			unlockCarsOnly.SetActive (false);
			coinBar.SetActive (false);
			selectButton.SetActive (true);
			colorPicker [shownId].SetActive (true);
			PlayerPrefs.SetInt ("Car" + shownId + " Color", 1);
		}
	}
	private IEnumerator delayedSceneStart(){
		// Hiding the select button during the 2 s wait keeps repeated presses from starting more
		// loads.
		selectButton.SetActive (false);
		yield return new WaitForSeconds (2f);
		Menus_Script_Handler.msh.loadingScreenObject.SetActive (true);
		SceneManager.LoadScene(2);
	}

}
