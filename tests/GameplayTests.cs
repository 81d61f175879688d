/*
 * Checks the gameplay scene from the start of a level to its result. Play loads a level and
 * Engine.Run advances time; each test then reads which objects are active, what PlayerPrefs hold
 * and which lines reach Printed. Gameplay_Script_Handler.gsh and GameManager.gm are static and are
 * replaced when a level loads again. For that reason, tests that restart read them afresh instead
 * of through an earlier local. Between Play calls in one test, PlayerPrefs carry the unlocked
 * level and the chosen texture.
 */
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using Xunit;

/// <summary>The gameplay scene, its dialogs, levels, tasks and panels.</summary>
public class GameplayTests : GameTest
{
    [Fact]
    public void GameplayStartsWithLoadingThenTheObjectiveAndOkHidesTheButtonsBriefly()
    {
        // For the first 2 seconds the Loading screen covers the level. The objective dialog
        // appears only after it and shows the level's objectiveText.
        Gameplay_Script_Handler gsh = Play(2);
        Assert.True(Active("Loading") && Active("Level2") && !Active("ObjectiveDialog"));
        Engine.Run(2);
        Assert.True(!Active("Loading") && Active("ObjectiveDialog"));
        string objective = Get<LevelViewModel_Handler>("Level2").objectiveText;
        Assert.Equal(objective, Get<Text>("ObjectiveText").text);
        // Ok hides the dialog and also the pause button, which returns within 2 seconds.
        // CurrentObjective shows the same text in a panel that is gone after 10 seconds.
        gsh.Ok_dailoug_pressed();
        Assert.False(Active("ObjectiveDialog") || Active("PauseButton"));
        Engine.Run(2);
        Assert.True(Active("PauseButton"));
        gsh.CurrentObjective();
        Assert.True(Active("ObjectivePanel") && Get<Text>("BottomText").text == objective);
        Engine.Run(10);
        Assert.False(Active("ObjectivePanel"));
    }

    [Fact]
    public void ALevelWithACutSceneShowsItsObjectiveOnlyAfterIt()
    {
        // Level 7 opens with a cut scene, so the objective dialog is still hidden at 7.9 seconds
        // and appears by 8.1.
        Play(7);
        Engine.Run(7.9f);
        Assert.False(Active("ObjectiveDialog"));
        Engine.Run(0.2f);
        Assert.True(Active("ObjectiveDialog"));
    }

    [Fact]
    public void PauseFreezesTimeAfterHalfASecondAndResumeRestartAndHomeLeaveIt()
    {
        Gameplay_Script_Handler gsh = Play(3);
        // Pause shows its dialog first, with time still at normal speed. Only after half a second
        // does timeScale drop, and it drops to 0.00001, not to zero. Resume restores 1 at once.
        Engine.Press(KeyCode.Escape);
        Engine.Run(0.02f);
        Assert.True(Active("PauseDialog") && !Active("PauseButton") && Time.timeScale == 1);
        Engine.Run(0.5f);
        Assert.Equal(0.00001f, Time.timeScale);
        Assert.Contains("Ads: showAd 3", Printed);
        gsh.resume_game_play();
        Assert.True(Time.timeScale == 1 && !Active("PauseDialog") && Active("PauseButton"));
        Engine.Run(0.5f);
        gsh.pause_game_play();
        // Here the game is resumed 0.2 seconds after a pause, before the half-second delay runs
        // out. timeScale must still be 1 after the point where the delayed freeze would have run.
        Engine.Run(0.2f);
        gsh.resume_game_play();
        Engine.Run(0.5f);
        Assert.Equal(1, Time.timeScale);
        // Restart reloads build index 2 with a new handler, so the test goes through
        // Gameplay_Script_Handler.gsh afterwards. Home goes to build index 1 and sets timeScale
        // back to 1, even from a frozen pause.
        gsh.restart_game_play();
        Assert.True(SceneManager.GetActiveScene().buildIndex == 2 && gsh != Gameplay_Script_Handler.gsh && Active("Level3"));
        Gameplay_Script_Handler.gsh.pause_game_play();
        Engine.Run(0.5f);
        Gameplay_Script_Handler.gsh.home();
        Assert.True(SceneManager.GetActiveScene().buildIndex == 1 && Time.timeScale == 1);
    }

    [Fact]
    public void LevelFailShowsItsDialogOnceWithSoundVibrationAndOneInterstitial()
    {
        Gameplay_Script_Handler gsh = Play(2, fromMenu: true);
        // The calls run fail, complete, fail. Only the first result counts, so the dialog stays
        // LevelFailed, vibration is printed once and unlockLevel keeps its default of 1. After a
        // second the game is frozen, with exactly one interstitial line printed.
        gsh.level_fail_dailoug();
        gsh.level_complete_dailoug();
        gsh.level_fail_dailoug();
        Assert.True(Active("LevelFailed") && !Active("LevelComplete") && !Active("Level2") && !Active("PauseButton"));
        Assert.True(Get<AudioSource>("Result").isPlaying && Get<AudioSource>("Result").clip.name == "LevelFail");
        Assert.Single(Printed.Split('\n'), l => l == "Vibrate");
        Assert.Equal(1, PlayerPrefs.GetInt("unlockLevel", 1));
        Engine.Run(1);
        Assert.Equal(0.00001f, Time.timeScale);
        Assert.Single(Printed.Split('\n'), l => l == "Ads: showAd 2");
    }

    [Fact]
    public void CompletingThePendingLevelUnlocksTheNextAndAReplayDoesNot()
    {
        // With unlockLevel 2, completing level 2 raises it to 3. Completing level 1 afterwards
        // must leave it at 3.
        PlayerPrefs.SetInt("unlockLevel", 2);
        Play(2).level_complete_dailoug();
        Assert.True(Active("LevelComplete") && PlayerPrefs.GetInt("unlockLevel") == 3);
        Play(1).level_complete_dailoug();
        Assert.Equal(3, PlayerPrefs.GetInt("unlockLevel"));
    }

    [Fact]
    public void TheRateDialogAppearsOnceAfterLevelThree()
    {
        Gameplay_Script_Handler gsh = Play(3);
        // After level 3 the rate dialog shows over LevelComplete. not_now_rate closes only the
        // rate dialog, and a second completion of level 3 does not show it again.
        gsh.level_complete_dailoug();
        Assert.True(Active("RateUsDialog"));
        gsh.not_now_rate();
        Assert.True(!Active("RateUsDialog") && Active("LevelComplete"));
        Play(3).level_complete_dailoug();
        Assert.False(Active("RateUsDialog"));
    }

    /// <summary>
    /// Each row names the one vehicle that must be active after 16 seconds, its control set, and
    /// whether the task bar shows. The counter bar must show only on level 6. The back controls
    /// slider and colour button must show only on levels 3, 4 and 6. By then the cut scene named
    /// "L" plus the level number must be off.
    /// </summary>
    [Theory]
    [InlineData(1, "TransportTruck", "RccControls", false)]
    [InlineData(2, "RedExcavator", "ExControls", false)]
    [InlineData(3, "GreyExcavator", "ExBackControls", true)]
    [InlineData(4, "RedExcavator", "ExBackControls", true)]
    [InlineData(5, "GreyExcavator", "ExBackControls", true)]
    [InlineData(6, "Tractor", "RccControls", false)]
    [InlineData(7, "DumpTruck", "RccControls", false)]
    [InlineData(8, "TransportTruck", "RccControls", false)]
    public void EachLevelSetsUpItsVehicleCameraControlsAndBars(int level, string vehicle, string controls, bool taskBar)
    {
        Play(level);
        Engine.Run(16);
        string[] vehicles = { "GreyExcavator", "RedExcavator", "YellowExcavator", "TransportTruck", "SandPickUp", "DumpTruck", "Tractor" };
        // vehicles.Where(Active) must equal the single expected name, so any second active vehicle
        // fails the row.
        Assert.Equal(new[] { vehicle }, vehicles.Where(Active));
        Assert.Same(Find(vehicle), Get<RCC_Camera>("RCCCamera").playerCar);
        Assert.True(Active(controls) && !Active("L" + level + "CutScene"));
        Assert.Equal(taskBar, Active("TaskBar"));
        Assert.Equal(level == 6, Active("CounterBar"));
        Assert.Equal(level == 3 || level == 4 || level == 6, Shown("BackControlsSlider") && Active("ColorButton"));
    }

    [Fact]
    public void AnIntermediateParkingMovesToTheNextTaskAndVehicleAndResetReturnsIt()
    {
        Gameplay_Script_Handler gsh = Play(1);
        Engine.Run(16);
        Transform truck = Find("TransportTruck").transform;
        // The truck is first moved away from its start, so the parking call is seen moving it: the
        // next task places it at x 100, and ResetVehiclePosition puts it at z -20.
        truck.position = new Vector3(5, 0, 5);
        gsh.VehicleParked(false);
        Assert.True(Active("L1Task1") && truck.position.x == 100);
        gsh.ResetVehiclePosition();
        Assert.Equal(-20, truck.position.z);
    }

    [Fact]
    public void LevelFourHandsOverToTheSandPickUp()
    {
        // Parking in level 4 swaps the excavator for the sand pickup, along with the pickup's
        // arrow controls and controller, and turns the RCC camera off.
        Play(4).VehicleParked(false);
        Assert.True(Active("SandPickUp") && !Active("RedExcavator") && Active("ArrowControls") && !Active("ExControls") && !Active("RCCCamera"));
        Assert.Same(Find("SandPickUp"), GameManager.gm.currentController.gameObject);
    }

    [Fact]
    public void LevelSevenDumpsTheSandAndLevelEightBuildsTheHouse()
    {
        Gameplay_Script_Handler gsh = Play(7);
        // At 9 seconds the cleaner animation plays dumpclose. After parking, the dummy truck and
        // dump replace the DumpTruck, and the level completes about 9 seconds later.
        Engine.Run(9);
        Assert.Equal("dumpclose", Get<Animation>("L7Cleaner").playing);
        gsh.VehicleParked(false);
        Engine.Run(1);
        Assert.True(Active("L7DummyTruck") && Active("L7DummyDump") && !Active("DumpTruck") && !Active("RccControls"));
        Engine.Run(8);
        Assert.True(Active("LevelComplete"));

        // Level 8's house plays its Scene clip at speed 0.2. LevelComplete is still missing at
        // 12.4 seconds after parking (0.5 + 11.9) and present at 12.6.
        Play(8).VehicleParked(false);
        Engine.Run(0.5f);
        Assert.True(Active("L8CutScene") && !Active("TransportTruck") && !Active("RCCCamera"));
        Animation house = Get<Animation>("L8House");
        Assert.True(house.IsPlaying("default") && house["Scene"].speed == 0.2f);
        Engine.Run(11.9f);
        Assert.False(Active("LevelComplete"));
        Engine.Run(0.2f);
        Assert.True(Active("LevelComplete"));
    }

    [Fact]
    public void VehicleSwitchKeepsPlaceAndHeadingAndTheCameraChangesMode()
    {
        Play(3);
        Transform grey = Find("GreyExcavator").transform;
        // The grey excavator is moved to x 7, z 9 and turned to 90 degrees first, so the red one
        // is seen taking over that place and heading. vehicleNo goes from 0 to 1 and returns to 0
        // only after two more switches, so the cycle passes through three vehicles.
        grey.position = new Vector3(7, 0, 9);
        grey.rotation = Quaternion.Euler(0, 90, 0);
        GameManager.gm.VehicleUpdate();
        Transform red = Find("RedExcavator").transform;
        Assert.True(red.gameObject.activeSelf && !grey.gameObject.activeSelf && GameConstant.vehicleNo == 1);
        Assert.True(red.position.x == 7 && red.position.z == 9 && red.localEulerAngles.y == 90);
        Assert.Same(red.gameObject, GameManager.gm.currentController.gameObject);
        GameManager.gm.VehicleUpdate();
        GameManager.gm.VehicleUpdate();
        Assert.True(grey.gameObject.activeSelf && GameConstant.vehicleNo == 0);
        // ChangeRcc_Cam puts the RCC camera into mode 1.
        GameManager.gm.ChangeRcc_Cam();
        Assert.Equal(1, Get<RCC_Camera>("RCCCamera").cameraMode);
    }

    [Fact]
    public void PanelsToggleTheColourIsAppliedAndSavedAndTheTouchPadReplacesCameraFollow()
    {
        Play(3);
        UIHnadler ui = Get<UIHnadler>("UIHandler");
        // Each panel button toggles: the first call plays the open animation and the second plays
        // the close animation.
        ui.ShowHidePanelReset();
        Assert.True(Get<Animation>("ResetPanel").IsPlaying("ResetBgOpenAnim"));
        ui.ShowHidePanelReset();
        Assert.True(Get<Animation>("ResetPanel").IsPlaying("ResetBgCloseAnim"));
        ui.ShowHidePanelColor();
        ui.ShowHidePanelBackControls();
        ui.ShowHidePanelFrontControls();
        Assert.True(Get<Animation>("ColorSlider").IsPlaying("ColorSliderOpenAnim") && Get<Animation>("BackControlsSlider").IsPlaying("backControlOpenAnim"));
        Assert.True(Get<Animation>("FrontControlsSlider").IsPlaying("frontControlOpenAnim"));
        // Redtexture gives the material the texture named Red and saves 1 under CurrentTexture.
        ui.Redtexture();
        Assert.True(ui.mat.mainTexture.name == "Red" && PlayerPrefs.GetInt("CurrentTexture") == 1);
        // The touch pad and the camera follow exclude each other. Enabling the pad disables
        // SmoothFollow and swaps TouchOn for TouchOff, and a second call undoes this.
        ui.touchPadEnable();
        Assert.True(!Get<SmoothFollow>("ExCamera").enabled && Active("TouchPad") && Active("TouchOff") && !Active("TouchOn"));
        ui.touchPadEnable();
        Assert.True(Get<SmoothFollow>("ExCamera").enabled && !Active("TouchPad") && Active("TouchOn"));
    }

    [Fact]
    public void TheSavedExcavatorColourIsTheColourAtTheNextStart()
    {
        // A collectible AssemblyLoadContext loads the engine and game assemblies again, so their
        // static fields start as they would at a new launch. CurrentTexture is set to 2 there
        // before GameConstant is first touched, which shows that currentTexure takes the saved
        // value. Unload then drops the second copy.
        AssemblyLoadContext next = new AssemblyLoadContext("next start", true);
        Assembly stubs = next.LoadFromAssemblyPath(typeof(Engine).Assembly.Location);
        Assembly game = next.LoadFromAssemblyPath(typeof(GameConstant).Assembly.Location);
        stubs.GetType("UnityEngine.PlayerPrefs").GetMethod("SetInt").Invoke(null, new object[] { "CurrentTexture", 2 });
        Assert.Equal(2, game.GetType("GameConstant").GetField("currentTexure").GetValue(null));
        next.Unload();
    }

    [Fact]
    public void HelpTextCyclesEveryTwentySeconds()
    {
        Play(3);
        // Help text appears by 15.1 seconds and the controls help by 17.1. Both are gone by 20.1,
        // and the text is back by 35.1, one 20-second cycle later.
        Engine.Run(15.1f);
        Assert.True(Active("HelpText") && !Active("HelpControls"));
        Engine.Run(2);
        Assert.True(Active("HelpControls"));
        Engine.Run(3);
        Assert.False(Active("HelpText") || Active("HelpControls"));
        Engine.Run(15);
        Assert.True(Active("HelpText"));
    }
}
