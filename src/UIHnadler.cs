/*
 * Drives the in-level control panel. Each button callback plays a click when the sound manager
 * exists, then slides a panel open or closed, switches the active tool, recolors the vehicle or
 * toggles a touch pad camera mode. Start applies the current texture index and hides controls that
 * the current level does not use. A self-restarting coroutine flashes the help hints on a 20 s
 * cycle. The excavator material is shared, so a texture change shows on every renderer using it.
 */
using System.Collections;
using UnityEngine;

public class UIHnadler: MonoBehaviour {
	public GameManager GameManagerhandler;
	public int selectedLevel_Prefs;
	/// <summary>
	/// Each counter counts presses of one toggle button: an odd count means the panel was just
	/// opened, an even count means it was closed.
	/// </summary>
	int counter_reset = 0, counter_color = 0, counter_bcontrols = 0, counter_fcontrols = 0,touch_Counter = 0 ;
	public GameObject resetBg,colorslider,backcontrolsslider,frontcontrolsslider,frontslider,pawslider;
	public GameObject[] dot,dotfront;
	public Material mat;
	public Texture[] excavatorTextures;
	public GameObject[] objHint;
	public GameObject helpText,helpControls;
	public GameObject colorButton;
	public GameObject smoothCam;
	public GameObject touchPad,touchOn,touchOff;
	public GameObject[] animatedArrow;

	void Start(){	
		selectedLevel_Prefs = Gameplay_Script_Handler.gsh.selectedLevel_Prefs;
		SetTexture (excavatorTextures [GameConstant.currentTexure]);
		// Levels 1 and 8 hide the color button, levels 2 and 5 hide both control sliders, and both
		// groups hide the first help control hint.
		if (selectedLevel_Prefs == 1  || selectedLevel_Prefs == 8) {
			colorButton.SetActive (false);
			helpControls.transform.GetChild (0).gameObject.SetActive (false);
		}
		StartCoroutine (HelpText());
		if(selectedLevel_Prefs == 2 || selectedLevel_Prefs == 5){
			backcontrolsslider.SetActive(false);
			frontcontrolsslider.SetActive(false);
			helpControls.transform.GetChild (0).gameObject.SetActive (false);
		}




	}

	public void ShowHidePanelReset(){
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();	
		}
		counter_reset++;
		// Parity picks the animation: press 1 opens, press 2 closes and press 3 opens again.
		if (counter_reset % 2 == 1) {
			resetBg.GetComponent <Animation> ().Play ("ResetBgOpenAnim");
		}
		else {
			resetBg.GetComponent <Animation> ().Play ("ResetBgCloseAnim");
		}
	}

	void SetTexture(Texture excavatorTexture){
		mat.mainTexture = excavatorTexture;
	}

	public void ShowHidePanelColor(){
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();	
		}
		counter_color++;
		if (counter_color % 2 == 1) {
			colorslider.GetComponent <Animation> ().Play ("ColorSliderOpenAnim");
		}
		else {
			colorslider.GetComponent <Animation> ().Play ("ColorSliderCloseAnim");
		}
	}

	public void ShowHidePanelBackControls(){
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();	
		}
		counter_bcontrols++;
		if (counter_bcontrols % 2 == 1) {
			backcontrolsslider.GetComponent <Animation> ().Play ("backControlOpenAnim");
		}
		else {
			backcontrolsslider.GetComponent <Animation> ().Play ("backControlCloseAnim");
		}
	}

	public void ShowHidePanelFrontControls(){
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();	
		}
		counter_fcontrols++;
		if (counter_fcontrols % 2 == 1) {
			frontcontrolsslider.GetComponent <Animation> ().Play ("frontControlOpenAnim");
		}
		else {
			frontcontrolsslider.GetComponent <Animation> ().Play ("frontControlCloseAnim");
		}
	}
	/// <summary>
	/// Dots 0, 1 and 2 belong to this method, BucketActive and GrapActive in turn. After each of
	/// the three calls exactly one dot is lit, followed by the matching GameManager call.
	/// </summary>
	public void HammerActive(){
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();	
		}
		dot [0].SetActive (true);
		dot [1].SetActive (false);
		dot [2].SetActive (false);
		GameManagerhandler.Buffle ();
	}
	public void BucketActive(){
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();	
		}
		dot [0].SetActive (false);
		dot [1].SetActive (true);
		dot [2].SetActive (false);
		GameManagerhandler.Bucket ();
	}
	public void GrapActive(){
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();	
		}
		dot [0].SetActive (false);
		dot [1].SetActive (false);
		dot [2].SetActive (true);
		GameManagerhandler.Ticks ();
	}

	/// <summary>
	/// For the front tools, the mud bucket lights dot 0 and the lifter lights dot 2, both with the
	/// front slider. The jack lights dot 1 and swaps in the paw slider.
	/// </summary>
	public void MudBucketActive(){
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();	
		}
		dotfront [0].SetActive (true);
		dotfront [1].SetActive (false);
		dotfront [2].SetActive (false);
		frontslider.SetActive (true);
		pawslider.SetActive (false);
	}
	public void LifterActive(){
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();	
		}
		dotfront [0].SetActive (false);
		dotfront [1].SetActive (false);
		dotfront [2].SetActive (true);
		frontslider.SetActive (true);
		pawslider.SetActive (false);
	}
	public void JackActive(){
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();	
		}
		dotfront [0].SetActive (false);
		dotfront [1].SetActive (true);
		dotfront [2].SetActive (false);
		frontslider.SetActive (false);
		pawslider.SetActive (true);
	}




	/// <summary>
	/// Each color button stores its index in GameConstant, applies that texture and saves the index
	/// under CurrentTexture. The shared index is what Start reads on the next level load.
	/// </summary>
	public void Whitetexture(){
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();	
		}
		GameConstant.currentTexure = 0;	
		SetTexture (excavatorTextures [GameConstant.currentTexure]);
		PlayerPrefs.SetInt ("CurrentTexture", GameConstant.currentTexure);
	}
	public void Redtexture(){
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();	
		}
		GameConstant.currentTexure = 1;
		SetTexture (excavatorTextures [GameConstant.currentTexure]);
		PlayerPrefs.SetInt ("CurrentTexture", GameConstant.currentTexure);
	}
	public void Yellowtexture(){
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();	
		}
		GameConstant.currentTexure = 2;	
		SetTexture (excavatorTextures [GameConstant.currentTexure]);
		PlayerPrefs.SetInt ("CurrentTexture", GameConstant.currentTexure);
	}

	/// <summary>
	/// Waits 15 s, shows the text, adds the controls 2 s later and hides both after 3 s. It then
	/// starts itself again, so the hints recur every 20 s until this object is disabled or
	/// destroyed.
	/// </summary>
	IEnumerator HelpText(){
		yield return new WaitForSeconds(15f);
		helpText.SetActive(true);
		yield return new WaitForSeconds(2f);
		helpControls.SetActive(true);
		yield return new WaitForSeconds(3f);
		helpText.SetActive(false);
		helpControls.SetActive(false);
		StartCoroutine(HelpText());
	}

	public void touchPadEnable(){
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();	
		}
		touch_Counter++;
		// Odd presses show the touch pad and stop the SmoothFollow on the object named ExCamera.
		// Even presses reverse both and swap the on and off icons back.
		if (touch_Counter % 2 == 1) {
			// The camera is looked up by name on every press, so it must exist under that exact
			// name.
			smoothCam = GameObject.Find ("ExCamera");
			smoothCam.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().enabled = false;
			touchPad.SetActive (true);
			touchOn.SetActive (false);
			touchOff.SetActive (true);
		} else {
			smoothCam = GameObject.Find ("ExCamera");
			smoothCam.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().enabled = true;
			touchPad.SetActive (false);
			touchOn.SetActive (true);
			touchOff.SetActive (false);
		}
	}
}
