/*
 * Runs the main menu and level selection screen: the store-specific privacy link, ad calls, sound
 * and quality settings, level unlocks, and the remove-ads and unlock-all purchases. Awake
 * publishes the instance in the static msh, picks the privacy entry from the first store flag that
 * is set, and collects the level buttons from levelParent's children. Unlock progress lives in the
 * PlayerPrefs key unlockLevel: rewarded ads raise it by one, the unlock-all purchase sets it to
 * the button count, and levelCheck reads it to open buttons. PlayLevel stores Selected_level and
 * loads scene index 2.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Menus_Script_Handler : MonoBehaviour
{

    [Header("######### Main Menu Screen Stuff #########")]
    public GameObject PlayButton;
    public GameObject loadingScreenObject;
    public GameObject main_menu_screen;
    public GameObject level_selection;
    public GameObject unlockAllButton;
    public GameObject RemoveAdsButton;
    public GameObject restore;
    public GameObject rewardedAdsButton;
    public GameObject privacyButton;

    public GameObject inAppSheet;


    [Header("######### About Us Screen Stuff #########")]
    public Text aboutUs_Text_UI;
    public GameObject[] aboutUsDialoug_InteractiveButtons;

    [Header("######### Settings Screen Stuff #########")]
    public GameObject settings_Dialoug;
    public Image lowButton;
    public Image mediumButton;
    public Image highButton;
    public Sprite lowButton_ON;
    public Sprite mediumButton_ON;
    public Sprite highButton_ON;
    public Sprite lowButton_OFF;
    public Sprite mediumButton_OFF;
    public Sprite highButton_OFF;
    public string fb_Link;
    public string youTube_Link;
    public string gPlus_Link;
    public string twitterLink;

    [Header("######### Level Selection Screen Stuff #########")]
    [Header("-- No need to assign automatically assigned from Levels Parent --")]
    [SerializeField] private GameObject[] level;
    public GameObject levelParent;
    public int playerPrefUnlockValue;

    [Header("######### Other Important Variables Stuff #########")]
    public bool inLevelSelection;
    /// <summary>
    /// Awake checks these flags in this order, and the first true one selects index 0 to 4 of
    /// privacyLinks and privacyImages. If none is set, currentPrivacyLink and the button sprite
    /// keep their Inspector values.
    /// </summary>
    public bool vitalStore;
    public bool gssStore;
    public bool titanStore;
    public bool whiplashStore;
	public bool tgfStore;

    public Slider volumeSilder_ref;
    public Slider musicSilder_ref;
    public bool showSocialMediaButtons;

    public string currentPrivacyLink;
    public string[] privacyLinks;
    public Sprite[] privacyImages;

    [Header("######### CLEAR ALL DATA (EDITOR ONLY) #########")]
    public bool clearData;

    public static Menus_Script_Handler msh;

    public GameObject consoliPrefab;
    public GameObject consentDialogue;

    void Awake()
    {
        msh = this;
        // WaitForSeconds uses scaled time, so a timeScale left at 0 would stall loadScreenDisplay;
        // resetting it to 1 here keeps the menu coroutines running.
        Time.timeScale = 1;
		consoliPrefab.SetActive (true);

        //Privacy Button stuff
        if (vitalStore)
        {
            currentPrivacyLink = privacyLinks[0];
            privacyButton.GetComponent<Image>().sprite = privacyImages[0];
        }
        else if (gssStore)
        {
            currentPrivacyLink = privacyLinks[1];
            privacyButton.GetComponent<Image>().sprite = privacyImages[1];
        }
        else if (titanStore)
        {
            currentPrivacyLink = privacyLinks[2];
            privacyButton.GetComponent<Image>().sprite = privacyImages[2];
        }
        else if (whiplashStore)
        {
            currentPrivacyLink = privacyLinks[3];
            privacyButton.GetComponent<Image>().sprite = privacyImages[3];
        }
		else if (tgfStore)
		{
			currentPrivacyLink = privacyLinks[4];
			privacyButton.GetComponent<Image>().sprite = privacyImages[4];
		}

        if (privacyButton.GetComponent<Image>() != null)
        {
            // Resizes the privacy button to the chosen sprite's own pixel size.
            privacyButton.GetComponent<Image>().SetNativeSize();
        }

        if (ConsoliAds.Instance.hideAds)
        {
            RemoveAdsButton.SetActive(false);
        }
        else
        {
            RemoveAdsButton.SetActive(true);
        }
        level = new GameObject[levelParent.transform.childCount];

        for (int i = 0; i < levelParent.transform.childCount; i++)
        {
            level[i] = levelParent.transform.GetChild(i).gameObject;
        }

    }



    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable means a disabled menu receives no
    /// rewarded-ad callbacks. MyStoreHandler subscribes to the same event, so while both are
    /// enabled one finished video opens a level here and, when its flag is on, pays coins there.
    /// </summary>
    void OnEnable()
    {
        ConsoliAds.onRewardedVideoAdShownEvent += rewardedAdCompleted;
    }

    void OnDisable()
    {
        ConsoliAds.onRewardedVideoAdShownEvent -= rewardedAdCompleted;
    }

    public void privacyButton_Click()
    {
        if(SoundManager_Script._instance !=null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        Application.OpenURL(currentPrivacyLink);
    }


    void Start()
    {

        SoundManager_Script._instance.playMusic_Sound(SoundManager_Script._instance.mmSound);
        StartCoroutine(loadScreenDisplay());

        // When Coming_From_GP is Yes, level selection opens at once. The key is deleted later by
        // showMainMenuAds, after the 5 s loading screen.
        if (PlayerPrefs.GetString("Coming_From_GP").Equals("Yes"))
        {
            playButton();
        }

        SoundManager_Script._instance.playMusic_Sound(SoundManager_Script._instance.mmSound);

        // The sliders are handed over before the saved volumes are applied, and both volumes
        // default to 1 when nothing has been saved.
        SoundManager_Script._instance.volumeSilder = volumeSilder_ref;
        SoundManager_Script._instance.musicSilder = musicSilder_ref;

        SoundManager_Script._instance.set_AudioListinerVolume(PlayerPrefs.GetFloat("savedVolume",1f));
        SoundManager_Script._instance.set_AudioListinerMusic(PlayerPrefs.GetFloat("savedMusicVolume",1f));

    }


    public void showRewardedAd()
    {
        ConsoliGSSUtills.showRewardedVideo();
    }

    void rewardedAdCompleted()
    {
        // Each completed video opens one more level. Example: with nothing saved, GetInt returns
        // 1, so unlockLevel becomes 2 and the log names level 2. Once the value reaches the number
        // of buttons, both unlock offers are hidden.
        PlayerPrefs.SetInt("unlockLevel", PlayerPrefs.GetInt("unlockLevel", 1) + 1);
        ConsoliGSSUtills.logScreen("User Unlocked Level No: " + PlayerPrefs.GetInt("unlockLevel", 1) + " from Rewarded Ad");
        if (PlayerPrefs.GetInt("unlockLevel") >= level.Length)
        {
            unlockAllButton.SetActive(false);
            rewardedAdsButton.SetActive(false);
        }
        levelCheck();
    }

    public void loadStore()
    {
        MyStoreHandler.myStoreInstance.initStore();
    }

    /// <summary>
    /// Two-step ad gate. Trace: with Coming_From_GP at Yes and ChartBoastPart at 0, the first call
    /// shows nothing, deletes the key and sets ChartBoastPart to 1. The next call, for example from
    /// backButton, shows ad 1 and resets the flag to 0.
    /// </summary>
    void showMainMenuAds()
    {
        if (PlayerPrefs.GetInt("ChartBoastPart") == 1)
        {
            ConsoliGSSUtills.showAd(1);
            PlayerPrefs.SetInt("ChartBoastPart", 0);
        }

        if (PlayerPrefs.GetString("Coming_From_GP").Equals("Yes"))
        {
            PlayerPrefs.DeleteKey("Coming_From_GP");
            PlayerPrefs.SetInt("ChartBoastPart", 1);
        }
    }

    /// <summary>
    /// The banner is requested first. The loading screen then covers the menu for 5 s of scaled
    /// time before the first showMainMenuAds check.
    /// </summary>
    IEnumerator loadScreenDisplay()
    {
        Debug.Log("Banner Call Sent Now Show Ad = Banner");
        ConsoliGSSUtills.showBanner();
        loadingScreenObject.SetActive(true);
        yield return new WaitForSeconds(5.0f);
        loadingScreenObject.SetActive(false);
        showMainMenuAds();
    }

    void LateUpdate()
    {
        if (!inLevelSelection)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Debug.Log("Interstitial Call Sent Now Show Ad = AppExit Interstitial");
                ConsoliGSSUtills.showExitAd();
            }
        }
        else
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                backButton();
            }
        }
    }


    public void aboutUsDialoug(bool show)
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }

    }


    public void settingsDialoug(bool show)
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        if (show)
        {
            settings_Dialoug.SetActive(true);
        }
        else if (!show)
        {
            settings_Dialoug.SetActive(false);
        }

    }

    public void rateUSButton()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        ConsoliGSSUtills.logScreen("User Rated from Main Menu Button");
        Application.OpenURL(ConsoliAds.Instance.RateUsURL());
    }

    public void moreAppsButton()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        ConsoliGSSUtills.logScreen("User Rated from Main Menu Button");
        Application.OpenURL(ConsoliAds.Instance.MoreFunURL());
    }
    public void visitFacebook()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        Application.OpenURL(fb_Link);
    }
    public void visitYoutube()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        Application.OpenURL(youTube_Link);
    }
    public void visitTwitter()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        Application.OpenURL(twitterLink);
    }
    public void visitGooglePlus()
    {
        Application.OpenURL(gPlus_Link);
    }

    public void playButton()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        main_menu_screen.SetActive(false);
        level_selection.SetActive(true);
        inLevelSelection = true;
        level_selection_initaliztion();
    }

    /// <summary>
    /// Presets 1, 2 and 3 map to quality levels 1, 3 and 5, all with vSync off, and only preset 3
    /// sets antiAliasing to 1. The chosen button gets its ON sprite and the other two get their OFF
    /// sprites. Any other preset only plays the click.
    /// </summary>
    public void changeQuality_Settings(int preset)
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        if (preset == 1)
        {
            QualitySettings.SetQualityLevel(1, false);
            QualitySettings.vSyncCount = 0;
            QualitySettings.antiAliasing = 0;
            lowButton.sprite = lowButton_ON;
            mediumButton.sprite = mediumButton_OFF;
            highButton.sprite = highButton_OFF;
        }
        else if (preset == 2)
        {
            QualitySettings.SetQualityLevel(3, false);
            QualitySettings.vSyncCount = 0;
            QualitySettings.antiAliasing = 0;
            lowButton.sprite = lowButton_OFF;
            mediumButton.sprite = mediumButton_ON;
            highButton.sprite = highButton_OFF;
        }
        else if (preset == 3)
        {
            QualitySettings.SetQualityLevel(5, false);
            QualitySettings.vSyncCount = 0;
            QualitySettings.antiAliasing = 1;
            lowButton.sprite = lowButton_OFF;
            mediumButton.sprite = mediumButton_OFF;
            highButton.sprite = highButton_ON;
        }


    }

    public void RestoreButtonClick()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        GSSInAppPurchases.restorePurchases(this);
    }


    //Level Selection Stuff

    public void level_selection_initaliztion()
    {
        // Unlike in levelCheck, this GetInt has no default, so a missing unlockLevel reads 0 and
        // both unlock offers stay visible.
        Time.timeScale = 1;
        if (PlayerPrefs.GetInt("unlockLevel") >= level.Length)
        {
            unlockAllButton.SetActive(false);
            rewardedAdsButton.SetActive(false);
        }
        ConsoliGSSUtills.logScreen("Showing Level Selection Screen");
        levelCheck();
    }


    /// <summary>
    /// Unlocks buttons 0 to unlockLevel-1 by hiding each lock child, at most every button.
    /// </summary>
    public void levelCheck()
    {
        // The default of 1 opens the first level even when nothing is saved. The loop only
        // unlocks, so buttons beyond the value keep the locked state the scene gave them.
        playerPrefUnlockValue = PlayerPrefs.GetInt("unlockLevel", 1);
        for (int i = 0; i < playerPrefUnlockValue && i < level.Length; i++)
        {
            level[i].transform.GetChild(0).gameObject.SetActive(false);
            level[i].GetComponent<Button>().interactable = true;
        }
    }


    /// <summary>
    /// levelNumber is 1-based, so PlayLevel(3) checks level[2]. Ad 5 is requested on every press.
    /// The level only loads when the button's lock child is hidden, and Selected_level is stored
    /// before scene 2 loads.
    /// </summary>
    public void PlayLevel(int levelNumber)
    {
        ConsoliGSSUtills.showAd(5);
        if (!level[levelNumber - 1].transform.GetChild(0).gameObject.activeSelf)
        {
            if (SoundManager_Script._instance != null)
            {
                SoundManager_Script._instance.buttonClickSound();
            }
            loadingScreenObject.SetActive(true);
            PlayerPrefs.SetInt("Selected_level", levelNumber);
            SceneManager.LoadScene(2);
        }

    }

    public void backButton()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        main_menu_screen.SetActive(true);
        level_selection.SetActive(false);
        inLevelSelection = false;
        // Leaving level selection runs the second step of the ad gate in showMainMenuAds.
        showMainMenuAds();
    }

    public void unlockAllButtonPressed()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        // SKUS[1] is the unlock-all item and SKUS[0] the remove-ads item; PurchaseSuccessful and
        // PurchaseFailed compare against the same two indexes.
        handlerIAPItem(GSSInAppPurchases.instance.SKUS[1].ID);
    }

    public void RemoveAdsButtonPressed()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        handlerIAPItem(GSSInAppPurchases.instance.SKUS[0].ID);
    }

    public void handlerIAPItem(string id)
    {
        GSSInAppPurchases.PurchaseItem(id, this);

    }

    /// <summary>
    /// A cancelled purchase is only logged; no button or saved value changes.
    /// </summary>
    public void PurchaseFailed(string Id)
    {
        if (GSSInAppPurchases.instance.SKUS[0].ID.Equals(Id))
        {
            Debug.Log("######################## Remove Ads InApp Canceled ###########################");
        }
        if (GSSInAppPurchases.instance.SKUS[1].ID.Equals(Id))
        {
            Debug.Log("######################## Unlock All(Levels) InApp Canceled ###########################");
        }
    }

    public void PurchaseSuccessful(string Id)
    {
        if (Id.Equals(GSSInAppPurchases.instance.SKUS[0].ID))
        {
            ConsoliGSSUtills.logScreen("Remove Ads In Apps Purchased Successfully");
            ConsoliGSSUtills.removeAds();
            RemoveAdsButton.SetActive(false);
        }
        if (Id.Equals(GSSInAppPurchases.instance.SKUS[1].ID))
        {
            ConsoliGSSUtills.logScreen("Unlock All(Levels) In Apps Purchased Successfully");
            // Setting unlockLevel to the button count lets level_selection_initaliztion hide both
            // unlock offers and lets levelCheck open every button.
            PlayerPrefs.SetInt("unlockLevel", level.Length);
            level_selection_initaliztion();
        }
    }
}
