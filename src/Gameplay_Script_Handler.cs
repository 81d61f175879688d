/*
 * Runs one gameplay scene. On Awake it registers itself as the static gsh instance that trigger
 * and task scripts call into, collects the level objects under totalLevels_Parent and activates
 * the one indexed by the stored selected level. A loading coroutine then shows either the
 * objective dialog or the level's cut scene. UI buttons call the public methods to pause, resume,
 * restart, leave and toggle control panels. level_fail_dailoug and level_complete_dailoug share
 * one flag, so only the first result in a session is handled. Progress, the rate prompt flag and
 * values handed to other scenes are kept in PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Gameplay_Script_Handler : MonoBehaviour

{
	//Variables
	[Header("### Objective Screen ###")]
	public GameObject objective_dailoug;
	public Text objectives;
	/// <summary>
	/// Only the primary objective display sets this, and this class never clears it, so once it is
	/// true every OK press on the objective dialog also runs the 2-second button hide.
	/// </summary>
	public bool showingPrimaryObjectives;

	[Header("### Assign Gameplay Button ###")]
	public GameObject gp_1;
	public GameObject gp_2;
	public GameObject gp_3;

	[Header("### Loading Screen ###")]
	public GameObject loadingScreenObject;

	[Header("### Level Paused Dialoug ###")]
	public GameObject pause_dailoug;

	[Header("### Level Failed Dialoug ###")]
	public GameObject level_fail;

	[Header("### Level Complete Dialoug ###")]
	public GameObject level_complete;

	[Header("### Total Levels in Scene ###")]
	[Header("-- No need to assign levels here automatically assigned on runtime --")]
	[SerializeField]
	public GameObject[] totalLevels;
	public GameObject totalLevels_Parent;

	[Header("### Other Gameplay Variables ###")]

	public bool level_complete_or_fail_event;
	/// <summary>
	/// Limits showAds to a single ad call for the lifetime of this scene instance.
	/// </summary>
	public bool displayAdsOnce;
	public bool level_complete_test;
	public bool level_fail_test;
	public GameObject rate_us_dialoug;
	public int selectedLevel_Prefs;
	public int unlockedLevel_Prefs;

	/// <summary>
	/// Static handle set in Awake. The forklift triggers and the dump truck hand-over reach the
	/// handler through it, so it is valid only after this Awake has run in the loaded scene.
	/// </summary>
	public static Gameplay_Script_Handler gsh;

	public GameObject parkingFiller;
	public GameObject TaskFiller;
	public Text bottomText;
	public GameObject rccControls;
	public GameObject excavatorControls;
	public GameObject exFrontControls;
	public GameObject exBackControls;
	public GameObject joystickControls;
	public GameObject ExArrowControls;
	public GameObject environment;
	/// <summary>
	/// The forklift camera trigger sets this when the rod enters, and this class never clears it.
	/// The parking trigger checks it before enabling the parking collider.
	/// </summary>
	public bool isBoxPicked;
	/// <summary>
	/// These counters are static, so their values survive scene reloads; Awake zeroes treeTask but
	/// not sandTask.
	/// </summary>
	public static int treeTask;
	public static int sandTask;


	//Script Start From Here
	private void Awake()
	{
        
		gsh = this;
		treeTask = 0;
		// Written for other scenes to read; nothing in this class reads it back.
		PlayerPrefs.SetInt("Coming_From_OtherScene", 1);
        environment.SetActive(true);

        // Count Total Levels in Scene.
        totalLevels = new GameObject[totalLevels_Parent.transform.childCount];

		// Initialize Total Levels.
		for (int i = 0; i < totalLevels_Parent.transform.childCount; i++)
		{
			// Index i in totalLevels is child i of the parent, and selectedLevel_Prefs is compared
			// against and used with this same index.
			totalLevels[i] = totalLevels_Parent.transform.GetChild(i).gameObject;
		}

		// Check if we have SoundManager.
		if (SoundManager_Script._instance != null)
		{
			// Play Menu Music - Looping
            SoundManager_Script._instance.playMusic_Sound(SoundManager_Script._instance.gpSound);
            // The sound manager's AudioListener is switched on during play and switched off again
            // on fail or complete.
            SoundManager_Script._instance.gameObject.GetComponent<AudioListener>().enabled = true;
        }

        // Get Selected Level PlayerPrefs

        selectedLevel_Prefs = PlayerPrefs.GetInt("Selected_level", 1);
		Debug.Log("Hide Banner and Log Screen Event Call Sent");
		ConsoliGSSUtills.logScreen("User started playing : " + selectedLevel_Prefs);
        ConsoliGSSUtills.hideBanner();

		// Get Unlocked Level PlayerPrefs
		unlockedLevel_Prefs = PlayerPrefs.GetInt("unlockLevel", 1);

        // TimeScale Normal
        Time.timeScale = 1;
        // Set to 1 here. next_button_pressed sets it to 0 and showAds sets it back to 1.
        PlayerPrefs.SetInt("ChartBoastPart", 1);
        
        // Check To Load Next Level
        if ( selectedLevel_Prefs < totalLevels.Length)
		{
			// Load Next Level
            loadNextLevel(selectedLevel_Prefs);
		}

		// Start Loading Screen
		StartCoroutine(loadScreenDisplay());
    }

	// LoadNextLevel Function
	void loadNextLevel(int levelNumber)
	{
		// The stored level number is used directly as an array index. With five children and
		// Selected_level 3, child 3 (the fourth) is activated, and the default of 1 selects the
		// second child. Awake calls this only when the number is below the child count.
		totalLevels[levelNumber].SetActive(true);
	}

	// Loading Screen - Wait Function
	IEnumerator loadScreenDisplay()
	{
		loadingScreenObject.SetActive(true);
		// This wait runs on scaled time, which Awake has just reset to 1, so the loading screen
		// stays up for about two seconds.
		yield return new WaitForSeconds(2);

		loadingScreenObject.SetActive(false);
		// A level flagged with a cut scene starts its own coroutine, run on this handler, instead
		// of showing the objective dialog here.
		if (!totalLevels[selectedLevel_Prefs].GetComponent<LevelViewModel_Handler>().containsCutScene)
		{
			showPrimaryObjectives();
		}
		else
		{
			StartCoroutine( totalLevels[selectedLevel_Prefs].GetComponent<LevelViewModel_Handler>().cutSceneInitilized());
		}
	}

    // Initilize Objective
    void initializeObjective_Text()
    {
        // Copies the primary objective into both the dialog text and bottomText; CurrentObjective
        // later reveals bottomText for ten seconds.
        objectives.text = totalLevels[selectedLevel_Prefs].GetComponent<LevelViewModel_Handler>().objectiveText;
        objective_dailoug.SetActive(true);
		showingPrimaryObjectives = true;
		bottomText.text = totalLevels[selectedLevel_Prefs].GetComponent<LevelViewModel_Handler>().objectiveText;
	}

	/// <summary>
	/// objectiveIndex indexes secObjective of the current level and must be in range.
	/// </summary>
	void initializeObjective_Text(int objectiveIndex)
    {
        objectives.text = totalLevels[selectedLevel_Prefs].GetComponent<LevelViewModel_Handler>().secObjective[objectiveIndex];

        // Unlike the primary overload, this leaves showingPrimaryObjectives unchanged.
        objective_dailoug.SetActive(true);
    }

	public LevelViewModel_Handler returnCurrentLevelViewModel()
	{
		return totalLevels[selectedLevel_Prefs].GetComponent<LevelViewModel_Handler>();
	}
	


	// Primary Objective
	public void showPrimaryObjectives()
	{
        initializeObjective_Text();
    }

	// Secondary Objective
	public void showSecondaryObjectives(int objectiveIndex)
    {
        initializeObjective_Text(objectiveIndex);
	}


	//Function to Do Stuff Before Level Acutally Starts
	private void LateUpdate()
	{
		// Android back button maps to Escape, so it pauses the game while no result screen is shown.
		if (Input.GetKeyDown(KeyCode.Escape) && !level_complete_or_fail_event)
		{
			pause_game_play();
		}
		
		// Level Complete Testing Tool
        if(level_complete_test )
		{
			// Cleared before the call, so ticking the inspector flag opens the dialog only once.
			level_complete_test = false;
			level_complete_dailoug();
		}
		// Level Fail Testing Tool
        if (level_fail_test)
        {
            level_fail_test = false;
            level_fail_dailoug();
        }
	}

    // Rate Us Button Default
    public void rateUSButton()
    {
        // Play Button Click Sound
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }



        ConsoliGSSUtills.logScreen("User Rated from Gameplay");
        Application.OpenURL("https://store.example/apps/dev?id=developer");
    }


    public void DislikeUSButton()
    {
        // Play Button Click Sound
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }

        ConsoliGSSUtills.logScreen("User Dislike from Gameplay");
        ConsoliGSSUtills.sendFeedbackEmail();
    }


    // Functions to Hide and Show Buttons
    public void hide_all_game_play_buttons()
	{
		gp_1.SetActive(false);
		gp_2.SetActive(false);
		gp_3.SetActive(false);
	}
	public void show_all_game_play_buttons()
	{
		gp_1.SetActive(true);
		gp_2.SetActive(true);
		gp_3.SetActive(true);
	}

	public void CurrentObjective()
	{
		// Play Button Click Sound
		if (SoundManager_Script._instance != null)
		{
			SoundManager_Script._instance.buttonClickSound();
		}
		StartCoroutine(CurrentObjectiveActive());
	}


	IEnumerator CurrentObjectiveActive()
	{
		// Shows the panel holding bottomText. Each press starts a new coroutine, so an earlier one
		// can hide the panel before the newest ten seconds are up.
		bottomText.transform.parent.gameObject.SetActive(true);
		yield return new WaitForSeconds(10);
		bottomText.transform.parent.gameObject.SetActive(false);
	}

	// On Pressed Ok When You See Level Objective
	public void Ok_dailoug_pressed()
	{
		// Play Button Click Sound
		if (SoundManager_Script._instance != null)
		{
			SoundManager_Script._instance.buttonClickSound();
		}
		objective_dailoug.SetActive(false);
		if (showingPrimaryObjectives)
		{
			StartCoroutine(disable_game_play_buttons_on_start(2));
		}
	}

	//Function To Hide Buttons On Game Start
	IEnumerator disable_game_play_buttons_on_start(float disable_time)
	{
		hide_all_game_play_buttons();
		// Buttons stay hidden for disable_time seconds of scaled time, which is two when called
		// from the OK button.
		yield return new WaitForSeconds(disable_time);
		show_all_game_play_buttons();
	}

	//Function If We Pause the Gameplay
	public void pause_game_play()
	{
		// Play Button Click Sound
		if (SoundManager_Script._instance != null)
		{
			SoundManager_Script._instance.buttonClickSound();
			SoundManager_Script._instance.gp_Sound_Stop();
		}
		hide_all_game_play_buttons();
		// Started by name so resume_game_play can stop it with the same string. Resuming within
		// 0.5 s cancels both the slowdown and the ad call.
		StartCoroutine("delayedTimeScaler_Pause");
		pause_dailoug.SetActive(true);
	}

	IEnumerator delayedTimeScaler_Pause()
	{
		yield return new WaitForSeconds(0.5f);
        // Slows time almost to a stop rather than to zero, so coroutines waiting on WaitForSeconds
        // barely advance until the scale is restored.
        Time.timeScale = 0.00001f;
        // Show Interstitial
        Debug.Log("Interstitial Call Sent Now Show Ad = Pause Interstitial");
        ConsoliGSSUtills.showAd(3);
	}

	public void resume_game_play()
	{
		// Play Button Click Sound
		if (SoundManager_Script._instance != null)
		{
			SoundManager_Script._instance.buttonClickSound();
			SoundManager_Script._instance.gp_Sound_Resume();
		}
		show_all_game_play_buttons();
		StopCoroutine("delayedTimeScaler_Pause");
        Time.timeScale = 1f;
		pause_dailoug.SetActive(false);
	}

	public void restart_game_play()
	{
		// Play Button Click Sound
		if (SoundManager_Script._instance != null)
		{
			SoundManager_Script._instance.buttonClickSound();
		}
        // Time.timeScale persists across scene loads, so it is restored before reloading; the new
        // scene's Awake also sets it to 1.
        Time.timeScale = 1;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
	}

	public void home()
	{
		// Play Button Click Sound
		if (SoundManager_Script._instance != null)
		{
			SoundManager_Script._instance.buttonClickSound();

		}
        Time.timeScale = 1;
        // Loads build index 1 by number, the same scene next_button_pressed loads.
        SceneManager.LoadScene(1);
	}
	public void not_now_rate()
	{
		// Play Button Click Sound
		if (SoundManager_Script._instance != null)
		{
			SoundManager_Script._instance.buttonClickSound();
		}


		rate_us_dialoug.SetActive(false);
		// The complete dialog was already activated together with the rate dialog; this makes sure
		// it is visible after the rate prompt closes.
		level_complete.SetActive(true);
	}


	//Function If We Fail The Level
	public void level_fail_dailoug()
	{
		if (!level_complete_or_fail_event)
		{
			ConsoliGSSUtills.logScreen("User Failed LevelNo : " + selectedLevel_Prefs);

			level_complete_or_fail_event = true;

			// Play Fail Sound
			if (SoundManager_Script._instance != null)
			{
				SoundManager_Script._instance.gp_Sound_Stop();
				SoundManager_Script._instance.levelFail_Or_CompleteSound(SoundManager_Script._instance.levelFail);
			}

			hide_all_game_play_buttons();
            Handheld.Vibrate();
			level_fail.SetActive(true);
			// The current level object is switched off while the fail panel is shown.
			totalLevels[selectedLevel_Prefs].SetActive(false);
			if (SoundManager_Script._instance != null)
			{
                SoundManager_Script._instance.gameObject.GetComponent<AudioListener>().enabled = false;
            }
			// After one second of scaled time, the game is slowed and showAds runs.
			StartCoroutine(delayedTimeScaler_CompleteFail());
        }
    }

	// Function If We Complete All The Objectives - LevelComplete Event
	public void level_complete_dailoug()
	{
		if (!level_complete_or_fail_event)
		{
			
			level_complete_or_fail_event = true;
			// Only finishing the highest unlocked level raises unlockLevel. For example,
			// Selected_level 4 with unlockLevel 4 raises it to 5, while replaying level 2 with
			// unlockLevel 5 leaves it unchanged.
			ConsoliGSSUtills.logScreen("User Completed LevelNo : " + selectedLevel_Prefs);

			//Check If User Has Completed The Pending Level
			if (PlayerPrefs.GetInt("Selected_level",1) == PlayerPrefs.GetInt("unlockLevel",1))
			{
				//See if we can unlock a new level
                PlayerPrefs.SetInt("unlockLevel", PlayerPrefs.GetInt("unlockLevel", 1) + 1);

				// Get Unlocked Level : PlayerPrefs
				unlockedLevel_Prefs = PlayerPrefs.GetInt("unlockLevel", 1);
            }

            Handheld.Vibrate();
            // Play Complete Sound
			if (SoundManager_Script._instance != null)
			{
				SoundManager_Script._instance.gp_Sound_Stop();
				SoundManager_Script._instance.levelFail_Or_CompleteSound(SoundManager_Script._instance.levelComplete);
			}
			hide_all_game_play_buttons();
			// The rate prompt appears only once: after level 3 is completed, if the
			// rateDialoug_show key (default 0) is not yet 1.
			if(PlayerPrefs.GetInt("Selected_level", 1)==3 && PlayerPrefs.GetInt("rateDialoug_show") != 1)
			{
				PlayerPrefs.SetInt("rateDialoug_show", 1);
				rate_us_dialoug.SetActive(true);
			}
			// The complete dialog is activated even when the rate dialog is shown on top of it.
			level_complete.SetActive(true);
			if (SoundManager_Script._instance != null)
			{
				SoundManager_Script._instance.gameObject.GetComponent<AudioListener>().enabled = false;
			}
			totalLevels[selectedLevel_Prefs].SetActive(false);
            StartCoroutine(delayedTimeScaler_CompleteFail());
        }
    }

	IEnumerator delayedTimeScaler_CompleteFail()
	{
		yield return new WaitForSeconds(1);
        Time.timeScale = 0.00001f;
        showAds();
	}

	public void next_button_pressed()
	{
        // Play Button Click Sound
        if (SoundManager_Script._instance != null)
		{
			SoundManager_Script._instance.buttonClickSound();
            SoundManager_Script._instance.Stop_levelFail_Or_CompleteSound();

        }

        // Tells the scene at build index 1 that the player is arriving from gameplay.
        PlayerPrefs.SetString("Coming_From_GP", "Yes");
        PlayerPrefs.SetInt("ChartBoastPart", 0);

        SceneManager.LoadScene(1);

    }

    void showAds()
    {
        if (!displayAdsOnce)
        {
	        
            displayAdsOnce = true;
            PlayerPrefs.SetInt("ChartBoastPart", 1);
            // Show Interstitial
            Debug.Log("Interstitial Call Sent Now Show Ad = Gameplay(Fail/Complete) Interstitial");
            ConsoliGSSUtills.showAd(2);
		}
    }

	/// <summary>
	/// Each of these methods toggles a single control panel object; none checks or changes the
	/// others.
	/// </summary>
	public void RccControlsActive()
    {
		rccControls.SetActive(true);
    }
	public void RccControlsDeActive()
	{
		rccControls.SetActive(false);
	}

	public void ExControlsActive()
	{
		excavatorControls.SetActive(true);
	}
    public void ExControlsDeActive()
	{
		excavatorControls.SetActive(false);
	}

	public void ExFrontControlsActive()
    {
		exFrontControls.SetActive(true);
    }
	public void ExFrontControlsDeActive()
	{
		exFrontControls.SetActive(false);
	}

	public void ExBackControlsActive()
	{
		exBackControls.SetActive(true);
	}
	public void ExBackControlsDeActive()
	{
		exBackControls.SetActive(false);
	}

	public void ExArrowControlsActive()
	{
		ExArrowControls.SetActive(true);
	}


    public void ExJoysticControls()
    {
        joystickControls.SetActive(true);
    }

	public void ExJoysticControlsHide()
	{
		joystickControls.SetActive(false);
	}
	public void ResetVehiclePosition(){
		// Delegates to the current level's view model.
		totalLevels[selectedLevel_Prefs].GetComponent<LevelViewModel_Handler>().ResetPosition();
	}

	/// <summary>
	/// Called when a vehicle is parked. The last spot ends the level through the complete dialog;
	/// any other spot advances the level to its next task.
	/// </summary>
	public void VehicleParked(bool last)
	{
		if (last)
		{
            level_complete_dailoug();
            Debug.Log("level complete");
        }
        else
        {
        totalLevels[selectedLevel_Prefs].GetComponent<LevelViewModel_Handler>().NextTask();
        }
    }   
}
