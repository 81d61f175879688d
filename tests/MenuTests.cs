/*
 * Covers the splash, the main menu, level selection, settings, purchases, the coin store, vehicle
 * selection and the sound manager that lives on across scenes. Menu loads build index 1 and
 * returns Menus_Script_Handler.msh, so each test starts from a fresh menu, with any PlayerPrefs it
 * needs set before loading. Calls that reach ads, billing, links or vibration are checked only
 * through the lines they leave in Printed. Several tests chain menu and gameplay scenes to check
 * what carries over between them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The splash, the menu, the store and the sound manager.</summary>
public class MenuTests : GameTest
{
    /// <summary>
    /// Loads build index 1 directly and hands back the handler that the menu scene set up.
    /// </summary>
    static Menus_Script_Handler Menu()
    {
        Load(1);
        return Menus_Script_Handler.msh;
    }

    [Fact]
    public void SplashPlaysTheStudioVideoAndOpensTheMenu()
    {
        // Loading scene 0 plays the splash movie and then leaves build index 1 active with
        // MainMenu shown.
        Load(0);
        Assert.Contains("PlayFullScreenMovie Vital.mp4", Printed);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.True(Active("MainMenu"));
    }

    [Fact]
    public void MenuStartsWithLoadingBannerMusicSavedVolumesAndTheStoresPrivacy()
    {
        // Saved volumes are set before loading, so the menu is seen applying them: 0.4 to the
        // listener and the volume slider, 0.6 to the music source. The loading overlay is gone
        // after 5 seconds.
        PlayerPrefs.SetFloat("savedVolume", 0.4f);
        PlayerPrefs.SetFloat("savedMusicVolume", 0.6f);
        Menus_Script_Handler menu = Menu();
        Assert.True(Active("MenuLoading") && Active("RemoveAdsButton"));
        Assert.Contains("Ads: showBanner", Printed);
        AudioSource music = Get<AudioSource>("Music");
        Assert.True(music.isPlaying && music.clip.name == "MenuMusic" && music.volume == 0.6f);
        Assert.Equal(0.4f, AudioListener.volume);
        Assert.Equal(0.4f, Get<Slider>("VolumeSlider").value);
        // The privacy button sprite and currentPrivacyLink must both come from the same store
        // choice.
        Assert.Equal("GssPrivacy", Get<Image>("PrivacyButton").sprite.name);
        Assert.Equal("https://gss.example/privacy", menu.currentPrivacyLink);
        Engine.Run(5);
        Assert.False(Active("MenuLoading"));
    }

    [Fact]
    public void RemovedAdsHideTheButtonAndTheBanner()
    {
        // With RemoveAds at 1, the button is hidden and no banner line appears at all.
        PlayerPrefs.SetInt("RemoveAds", 1);
        Menu();
        Assert.False(Active("RemoveAdsButton"));
        Assert.DoesNotContain("showBanner", Printed);
    }

    [Fact]
    public void LevelSelectionOpensUnlockedLevelsOnlyAndEscapeGoesBack()
    {
        // With unlockLevel 2, level button 2 is usable and unlocked while Lock3 shows.
        // PlayLevel(3) therefore stays on build index 1 and only prints an interstitial line.
        // Escape then returns to the main menu and clears inLevelSelection. PlayLevel(2) loads
        // build index 2 and saves 2 as Selected_level.
        PlayerPrefs.SetInt("unlockLevel", 2);
        Menus_Script_Handler menu = Menu();
        menu.playButton();
        Assert.True(Active("LevelSelection") && !Active("MainMenu"));
        Assert.True(Get<Button>("LevelButton2").interactable && !Active("Lock2") && Active("Lock3"));
        menu.PlayLevel(3);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Contains("Ads: showAd 5", Printed);
        Engine.Press(KeyCode.Escape);
        Engine.Run(0.02f);
        Assert.True(Active("MainMenu") && !Active("LevelSelection") && !menu.inLevelSelection);
        menu.playButton();
        menu.PlayLevel(2);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(2, PlayerPrefs.GetInt("Selected_level"));
    }

    [Fact]
    public void ReturnFromGameplayOpensLevelSelectionAndTheNextVisitShowsTheInterstitial()
    {
        // next_button_pressed in gameplay returns to the menu, where level selection is open after
        // about 5 seconds. The interstitial for that visit waits until backButton.
        Play(1, fromMenu: true).next_button_pressed();
        Engine.Run(5.1f);
        Assert.True(Active("LevelSelection"));
        Assert.DoesNotContain("Ads: showAd 1", Printed);
        Menus_Script_Handler.msh.backButton();
        Assert.Contains("Ads: showAd 1", Printed);
    }

    [Fact]
    public void ReturnAfterTheLastLevelStillHandsTheSlidersToTheSoundManager()
    {
        // unlockLevel 9 is past the last level, and Coming_From_GP set to Yes opens level
        // selection at start. Even on this path, the volume slider must be the one
        // SoundManager_Script holds.
        PlayerPrefs.SetInt("unlockLevel", 9);
        PlayerPrefs.SetString("Coming_From_GP", "Yes");
        Menu();
        Assert.True(Active("LevelSelection") && !Active("Lock8"));
        Assert.Same(Get<Slider>("VolumeSlider"), SoundManager_Script._instance.volumeSilder);
    }

    [Fact]
    public void SettingsQualityPresetsAndSlidersAreSaved()
    {
        Menus_Script_Handler menu = Menu();
        menu.settingsDialoug(true);
        Assert.True(Active("Settings"));
        // changeQuality_Settings takes a preset number, not a quality level. Preset 2 gives
        // quality level 3 with only the medium sprite on. Preset 3 gives level 5 with antiAliasing
        // 1.
        menu.changeQuality_Settings(2);
        Assert.Equal(3, QualitySettings.GetQualityLevel());
        Assert.Equal("LowOff MediumOn HighOff", Get<Image>("LowQuality").sprite.name + " " + Get<Image>("MediumQuality").sprite.name + " " + Get<Image>("HighQuality").sprite.name);
        menu.changeQuality_Settings(3);
        Assert.True(QualitySettings.GetQualityLevel() == 5 && QualitySettings.antiAliasing == 1);
        // Each slider is set first and its change method is called after, as the slider event
        // would do. Each value goes both to the live audio and to PlayerPrefs.
        Get<Slider>("VolumeSlider").value = 0.3f;
        SoundManager_Script._instance.changeVolume();
        Get<Slider>("MusicSlider").value = 0.2f;
        SoundManager_Script._instance.changeMusic_Vol();
        Assert.True(AudioListener.volume == 0.3f && PlayerPrefs.GetFloat("savedVolume") == 0.3f);
        Assert.True(Get<AudioSource>("Music").volume == 0.2f && PlayerPrefs.GetFloat("savedMusicVolume") == 0.2f);
        menu.settingsDialoug(false);
        Assert.False(Active("Settings"));
    }

    [Fact]
    public void LinksOpenTheirPagesFromTheMenuAndFromGameplay()
    {
        Menus_Script_Handler menu = Menu();
        // Each link button prints one OpenURL line. The developer page is printed twice, once from
        // moreAppsButton and once from the gameplay calls, which also print the feedback email
        // line.
        menu.rateUSButton();
        menu.moreAppsButton();
        menu.privacyButton_Click();
        menu.visitFacebook();
        menu.visitYoutube();
        menu.visitTwitter();
        menu.visitGooglePlus();
        Play(3).rateUSButton();
        Gameplay_Script_Handler.gsh.DislikeUSButton();
        string[] urls = { "https://store.example/apps/details?id=game", "https://store.example/apps/dev?id=developer", "https://gss.example/privacy",
            "https://social.example/facebook", "https://social.example/youtube", "https://social.example/twitter", "https://social.example/gplus" };
        // The trailing newline in each expected string stops one link from matching a longer line
        // that starts the same way.
        foreach (string url in urls) Assert.Contains("OpenURL " + url + "\n", Printed);
        Assert.Equal(2, Printed.Split('\n').Count(l => l == "OpenURL https://store.example/apps/dev?id=developer"));
        Assert.Contains("Ads: sendFeedbackEmail", Printed);
    }

    [Fact]
    public void RewardedVideoUnlocksOneMoreLevelAndTheOffersHideWhenAllAreOpen()
    {
        // From unlockLevel 6, one rewarded video opens level 7 and keeps the offer shown. The
        // second reaches 8, the last level, after which both the rewarded and the unlock-all
        // offers are hidden.
        PlayerPrefs.SetInt("unlockLevel", 6);
        Menus_Script_Handler menu = Menu();
        menu.playButton();
        menu.showRewardedAd();
        Assert.Equal(7, PlayerPrefs.GetInt("unlockLevel"));
        Assert.True(!Active("Lock7") && Active("Lock8") && Shown("RewardedAdsButton"));
        menu.showRewardedAd();
        Assert.False(Active("Lock8") || Shown("RewardedAdsButton") || Shown("UnlockAllButton"));
    }

    [Fact]
    public void PurchasesAnswerUnpaidAndOnlyASuccessRemovesAdsOrUnlocksAll()
    {
        Menus_Script_Handler menu = Menu();
        menu.playButton();
        // Without PurchaseSuccessful, the two purchase buttons only print canceled lines and
        // restore prints a billing line, so ads stay and Lock2 stays. remove_ads then sets hideAds
        // and saves RemoveAds as 1, and unlock_all opens every level up to 8.
        menu.RemoveAdsButtonPressed();
        menu.unlockAllButtonPressed();
        menu.RestoreButtonClick();
        Assert.Contains("Remove Ads InApp Canceled", Printed);
        Assert.Contains("Unlock All(Levels) InApp Canceled", Printed);
        Assert.Contains("Billing: restore", Printed);
        Assert.True(Shown("RemoveAdsButton") && Active("Lock2"));
        menu.PurchaseSuccessful("remove_ads");
        menu.PurchaseSuccessful("unlock_all");
        Assert.True(ConsoliAds.Instance.hideAds && PlayerPrefs.GetInt("RemoveAds") == 1);
        Assert.False(Shown("RemoveAdsButton") || Active("Lock8") || Shown("UnlockAllButton"));
    }

    [Fact]
    public void EscapeOnTheMainMenuShowsTheExitAd()
    {
        Menu();
        // Escape on the main menu asks for the exit ad and stays on the menu.
        Engine.Press(KeyCode.Escape);
        Engine.Run(0.02f);
        Assert.Contains("Ads: showExitAd", Printed);
        Assert.True(Active("MainMenu"));
    }

    [Fact]
    public void CoinStoreKeepsTheBalanceAndPaysForStoreVideosAndCoinPacks()
    {
        Menus_Script_Handler menu = Menu();
        MyStoreHandler store = MyStoreHandler.myStoreInstance;
        // 600 coins cover product 1 but not product 2, which costs 1000, and level 3 pays 200
        // coins. The balance still reads 600 after these checks.
        store.setTotalCoins(600);
        Assert.True(store.buyProduct(1) && !store.buyProduct(2));
        Assert.Equal(1000, store.returnCostOfProduct(2));
        Assert.Equal(200, store.assignCoinsPerLevel(3));
        // A rewarded video pays 100 coins only after loadStore has opened the store: the balance
        // is 600 before and 700 after.
        store.showRewardedAd();
        Assert.Equal(600, store.getTotalCoins());
        menu.loadStore();
        store.showRewardedAd();
        Assert.Equal(700, store.getTotalCoins());
        Find("InAppSheet").SetActive(true);
        // buyInApp(3) asks for coins_pack_2. The failed purchase closes the sheet and leaves 700.
        // A successful coins_pack_3 adds 2000, taking 700 to 2700, and also closes the sheet.
        store.buyInApp(3);
        Assert.Contains("Billing: purchase coins_pack_2 failed", Printed);
        Assert.False(Active("InAppSheet"));
        Assert.Equal(700, store.getTotalCoins());
        store.RestoreButtonClick();
        Assert.Contains("Billing: restore", Printed);
        Find("InAppSheet").SetActive(true);
        store.PurchaseSuccessful("coins_pack_3");
        Assert.Equal(2700, store.getTotalCoins());
        Assert.False(Active("InAppSheet"));
    }

    [Fact]
    public void VehicleSelectionBrowsesUnlocksWithCoinsAndStartsAfterTheColourPicker()
    {
        // Selected_level 2 gives the mountain scenery and skybox, and 6 gives the city.
        // initializeData reads the value again on each call.
        PlayerPrefs.SetInt("Selected_level", 2);
        Menu();
        Engine.Run(5);
        Find("VehicleSelection").SetActive(true);
        VehicleSelection_Handler select = Get<VehicleSelection_Handler>("VehicleSelection");
        select.initializeData();
        Assert.True(Active("Mountains") && RenderSettings.skybox.name == "MountainSkybox");
        PlayerPrefs.SetInt("Selected_level", 6);
        select.initializeData();
        Assert.True(Active("City") && !Active("Mountains") && RenderSettings.skybox.name == "CitySkybox");
        // The first vehicle has no left button and can be selected. Moving right shows vehicle 1
        // locked, with its stats shown and only its rev sound enabled.
        Assert.True(!Active("LeftButton") && Active("SelectButton") && Active("VehicleStats0"));
        select.SelectionButtonEvent("Right");
        Assert.True(Active("CarLocked") && Active("UnlockButton") && !Active("SelectButton") && Active("VehicleStats1"));
        Assert.True(Get<AudioSource>("VehicleRev1").enabled && !Get<AudioSource>("VehicleRev0").enabled);
        Assert.Equal("500", Get<Text>("CarCost").text);
        // 300 coins are short of the 500 cost, so the insufficient-coins dialog opens and the car
        // stays locked. With 600 coins it unlocks, saves Car1 as 1 and leaves 100.
        MyStoreHandler.myStoreInstance.setTotalCoins(300);
        select.unlockCar();
        Assert.True(Active("InsufficientCoins") && Active("CarLocked"));
        select.notOpenStore();
        MyStoreHandler.myStoreInstance.setTotalCoins(600);
        select.unlockCar();
        Assert.True(Active("SelectButton") && !Active("CarLocked") && PlayerPrefs.GetInt("Car1") == 1);
        Assert.Equal(100, MyStoreHandler.myStoreInstance.getTotalCoins());
        select.backVehicleSelection();
        Assert.False(Active("VehicleSelection"));
        Find("VehicleSelection").SetActive(true);
        // The first selectCurrentCar opens the colour picker and hides the right button and the
        // coin bar. The second starts the level: build index 2 is loaded about two seconds later
        // and selectedCar is saved as 1.
        select.selectCurrentCar();
        Assert.True(Active("ColorPicker1") && !Active("RightButton") && !Active("CoinBar"));
        select.selectCurrentCar();
        Engine.Run(1.9f);
        Assert.False(Active("MenuLoading"));
        Engine.Run(0.12f);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(1, PlayerPrefs.GetInt("selectedCar"));
    }

    [Fact]
    public void OneSoundManagerCarriesMusicClicksAndResultSoundsAcrossScenes()
    {
        // One SoundManager_Script instance lives through the load back to the menu. Pause plays a
        // click and stops the music, and resume restarts it. Level complete sets the result clip
        // and disables the SoundManager listener. Leaving stops the result sound and switches to
        // menu music. Afterwards exactly one instance exists, and it is the one from gameplay.
        Gameplay_Script_Handler gsh = Play(5, fromMenu: true);
        SoundManager_Script sound = SoundManager_Script._instance;
        Assert.Equal("GameplayMusic", Get<AudioSource>("Music").clip.name);
        gsh.pause_game_play();
        Assert.True(Get<AudioSource>("Click").isPlaying && !Get<AudioSource>("Music").isPlaying);
        gsh.resume_game_play();
        Assert.True(Get<AudioSource>("Music").isPlaying);
        gsh.level_complete_dailoug();
        Assert.Equal("LevelComplete", Get<AudioSource>("Result").clip.name);
        Assert.False(Get<AudioListener>("SoundManager").enabled);
        gsh.next_button_pressed();
        Engine.Run(0.02f);
        Assert.False(Get<AudioSource>("Result").isPlaying);
        Assert.Same(sound, Assert.Single(Resources.FindObjectsOfTypeAll<SoundManager_Script>()));
        Assert.Equal("MenuMusic", Get<AudioSource>("Music").clip.name);
    }
}
