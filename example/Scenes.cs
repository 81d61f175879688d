// The engine's part: the three scenes built in code, as the scene files would hold them. Art is a
// blank placeholder (sprites, textures, clips and materials carry only a name).
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

public static class Scenes
{
    /// <summary>Registers the builders by build index: 0 splash, 1 menu, 2 gameplay.</summary>
    public static void Register()
    {
        Engine.Scenes[0] = Splash;
        Engine.Scenes[1] = Menu;
        Engine.Scenes[2] = Gameplay;
    }

    /// <summary>
    /// The tag is set at creation and the parent before SetActive; an object made active under an
    /// inactive parent still stays inactive in the hierarchy.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        GameObject go = new GameObject(name) { tag = tag };
        if (!(parent is null)) go.transform.SetParent(parent.transform);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Each call makes a fresh object holding one component, so Add&lt;Image&gt;("PrivacyButton",
    /// main) gives a new child named PrivacyButton with an Image.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    /// <summary>
    /// Names get a suffix from 0: Objs("VehicleStats", 3, panel) gives VehicleStats0, VehicleStats1
    /// and VehicleStats2; unlike Obj, the default is inactive.
    /// </summary>
    static GameObject[] Objs(string name, int count, GameObject parent, bool active = false, string tag = "Untagged")
    {
        GameObject[] list = new GameObject[count];
        for (int i = 0; i < count; i++) list[i] = Obj(name + i, parent, active, tag);
        return list;
    }

    /// <summary>
    /// The asset is created with its name set and nothing else.
    /// </summary>
    static T Asset<T>(string name) where T : Object, new()
    {
        return new T { name = name };
    }

    static void Splash()
    {
        Add<SplashVideo>("Splash").vitalSplash = true;
    }

    static void Menu()
    {
        // The sound manager object also carries the listener, and its four audio sources each sit
        // on a child named for its role.
        GameObject sound = Obj("SoundManager");
        SoundManager_Script sm = sound.AddComponent<SoundManager_Script>();
        sound.AddComponent<AudioListener>();
        foreach (string source in new[] { "Music", "Effects", "Click", "Result" }) Add<AudioSource>(source, sound);
        sm.mmSound = Asset<AudioClip>("MenuMusic");
        sm.gpSound = Asset<AudioClip>("GameplayMusic");
        sm.buttonClick = Asset<AudioClip>("ButtonClick");
        sm.levelFail = Asset<AudioClip>("LevelFail");
        sm.levelComplete = Asset<AudioClip>("LevelComplete");

        MyStoreHandler store = Add<MyStoreHandler>("Store");
        store.totalRewardsPerLevel = new[] { 0, 100, 150, 200, 250, 300, 350, 400, 450 };
        store.costOfProduct = new[] { 0, 500, 1000 };
        store.videoReward = 100;
        store.firstPack = 500;
        store.secondPack = 1000;
        store.thirdPack = 2000;
        store.RemoveAdsButton = Obj("StoreRemoveAds", store.gameObject);
        store.unlockAllButton = Obj("StoreUnlockAll", store.gameObject);
        // The store's sheet is created inactive under the store object.
        store.inAppSheet = Obj("InAppSheet", store.gameObject, false);

        GSSInAppPurchases billing = Add<GSSInAppPurchases>("Billing");
        // The array holds five slots and five IDs fill them in order, so every slot gets an item.
        billing.SKUS = new GSSInAppPurchases.InAppItem[5];
        string[] ids = { "remove_ads", "unlock_all", "coins_pack_1", "coins_pack_2", "coins_pack_3" };
        for (int i = 0; i < ids.Length; i++) billing.SKUS[i] = new GSSInAppPurchases.InAppItem { ID = ids[i] };

        // The ads object starts inactive at the root and reaches the menu only as its prefab
        // reference.
        ConsoliAds ads = Add<ConsoliAds>("ConsoliAds", null, false);
        ads.rateUsURL = "https://store.example/apps/details?id=game";
        ads.moreFunURL = "https://store.example/apps/dev?id=developer";

        GameObject canvas = Obj("Canvas");
        Menus_Script_Handler menu = canvas.AddComponent<Menus_Script_Handler>();
        menu.consoliPrefab = ads.gameObject;
        menu.loadingScreenObject = Obj("MenuLoading", canvas, false);
        GameObject main = menu.main_menu_screen = Obj("MainMenu", canvas);
        menu.PlayButton = Obj("PlayButton", main);
        menu.unlockAllButton = Obj("UnlockAllButton", main);
        menu.RemoveAdsButton = Obj("RemoveAdsButton", main);
        menu.restore = Obj("RestoreButton", main);
        menu.rewardedAdsButton = Obj("RewardedAdsButton", main);
        // PrivacyButton carries an Image; the five links and five sprites below are given in the
        // same order.
        menu.privacyButton = Add<Image>("PrivacyButton", main).gameObject;
        menu.inAppSheet = Obj("MenuInAppSheet", canvas, false);
        menu.consentDialogue = Obj("ConsentDialog", canvas, false);
        menu.aboutUs_Text_UI = Add<Text>("AboutUsText", canvas, false);
        // Empty arrays rather than null are given for these lists; the same holds for objHint and
        // animatedArrow in the gameplay scene.
        menu.aboutUsDialoug_InteractiveButtons = new GameObject[0];
        menu.gssStore = true;
        menu.privacyLinks = new[] { "https://vital.example/privacy", "https://gss.example/privacy", "https://titan.example/privacy", "https://whiplash.example/privacy", "https://tgf.example/privacy" };
        menu.privacyImages = new[] { Asset<Sprite>("VitalPrivacy"), Asset<Sprite>("GssPrivacy"), Asset<Sprite>("TitanPrivacy"), Asset<Sprite>("WhiplashPrivacy"), Asset<Sprite>("TgfPrivacy") };
        menu.fb_Link = "https://social.example/facebook";
        menu.youTube_Link = "https://social.example/youtube";
        menu.gPlus_Link = "https://social.example/gplus";
        menu.twitterLink = "https://social.example/twitter";

        // Level selection starts hidden; its eight buttons, numbered 1 to 8, start
        // non-interactable, each with a child Lock object.
        menu.level_selection = Obj("LevelSelection", canvas, false);
        menu.levelParent = Obj("LevelButtons", menu.level_selection);
        for (int i = 1; i <= 8; i++)
        {
            Button level = Add<Button>("LevelButton" + i, menu.levelParent);
            level.interactable = false;
            Obj("Lock" + i, level.gameObject);
        }

        menu.settings_Dialoug = Obj("Settings", canvas, false);
        // Each quality button is an Image, with an on and an off sprite per button assigned below.
        menu.lowButton = Add<Image>("LowQuality", menu.settings_Dialoug);
        menu.mediumButton = Add<Image>("MediumQuality", menu.settings_Dialoug);
        menu.highButton = Add<Image>("HighQuality", menu.settings_Dialoug);
        menu.lowButton_ON = Asset<Sprite>("LowOn");
        menu.lowButton_OFF = Asset<Sprite>("LowOff");
        menu.mediumButton_ON = Asset<Sprite>("MediumOn");
        menu.mediumButton_OFF = Asset<Sprite>("MediumOff");
        menu.highButton_ON = Asset<Sprite>("HighOn");
        menu.highButton_OFF = Asset<Sprite>("HighOff");
        menu.volumeSilder_ref = Add<Slider>("VolumeSlider", menu.settings_Dialoug);
        menu.musicSilder_ref = Add<Slider>("MusicSlider", menu.settings_Dialoug);

        // The panel both holds the handler and is its vehicleSelectionObject, and it starts
        // inactive, so all its children are hidden with it.
        GameObject panel = Obj("VehicleSelection", canvas, false);
        VehicleSelection_Handler select = panel.AddComponent<VehicleSelection_Handler>();
        select.vehicleSelectionObject = panel;
        // Three camera positions match the three entries each in vehicleStats, colorPicker and
        // vehicleRev built below.
        select.cameraLookAt_ZAxis = new[] { 0f, 10f, 20f };
        select.showStats = true;
        select.rightButton = Obj("RightButton", panel);
        select.leftButton = Obj("LeftButton", panel);
        select.selectButton = Obj("SelectButton", panel);
        select.carLocked = Obj("CarLocked", panel, false);
        // CarCost is kept in no field; it exists only as a child of CarLocked.
        Add<Text>("CarCost", select.carLocked);
        select.unlockButton = Obj("UnlockButton", panel, false);
        select.insufficientCoins = Obj("InsufficientCoins", panel, false);
        select.videoCoins = Obj("VideoCoins", panel);
        select.unlockCarsOnly = Obj("UnlockCarsOnly", panel);
        select.coinBar = Obj("CoinBar", panel);
        select.vehicleSelection_Cam = Obj("VehicleSelectionCamera", panel);
        select.vehicleStats = Objs("VehicleStats", 3, panel);
        select.colorPicker = Objs("ColorPicker", 3, panel);
        select.vehicleRev = Objs("VehicleRev", 3, panel);
        // Each rev object gets an AudioSource that starts disabled, so show prints it as "(off)".
        foreach (GameObject rev in select.vehicleRev) rev.AddComponent<AudioSource>().enabled = false;
        select.mountains = Obj("Mountains", panel, false);
        select.City = Obj("City", panel, false);
        select.citySkybox = Asset<Material>("CitySkybox");
        select.MountainSkybox = Asset<Material>("MountainSkybox");
    }

    static void Gameplay()
    {
        // Gameplay UI hangs from one root; the dialogs, loading screen and result screens under it
        // start inactive.
        GameObject ui = Obj("GameplayUI");
        Gameplay_Script_Handler gsh = ui.AddComponent<Gameplay_Script_Handler>();
        gsh.objective_dailoug = Obj("ObjectiveDialog", ui, false);
        gsh.objectives = Add<Text>("ObjectiveText", gsh.objective_dailoug);
        gsh.gp_1 = Obj("PauseButton", ui);
        gsh.gp_2 = Obj("ObjectiveButton", ui);
        gsh.gp_3 = Obj("ResetButton", ui);
        gsh.loadingScreenObject = Obj("Loading", ui, false);
        gsh.pause_dailoug = Obj("PauseDialog", ui, false);
        gsh.level_fail = Obj("LevelFailed", ui, false);
        gsh.level_complete = Obj("LevelComplete", ui, false);
        gsh.rate_us_dialoug = Obj("RateUsDialog", ui, false);
        // Both fillers start at 0; the parking filler is also hidden, while the task filler sits
        // under the visible TaskBar.
        Image parking = Add<Image>("ParkingFiller", ui, false);
        parking.fillAmount = 0;
        gsh.parkingFiller = parking.gameObject;
        GameObject bar = Obj("TaskBar", ui);
        Image task = Add<Image>("TaskFiller", bar);
        task.fillAmount = 0;
        gsh.TaskFiller = task.gameObject;
        // CounterBar is stored in no handler field; it reaches each level view below and holds
        // level 6's waste counts.
        GameObject counterBar = Obj("CounterBar", ui, false);
        // BottomText's parent panel is created inline and inactive.
        gsh.bottomText = Add<Text>("BottomText", Obj("ObjectivePanel", ui, false));
        gsh.rccControls = Obj("RccControls", ui, false);
        gsh.excavatorControls = Obj("ExControls", ui, false);
        // These three children are active but hidden, since their parent ExControls starts
        // inactive.
        gsh.exFrontControls = Obj("ExFrontControls", gsh.excavatorControls);
        gsh.exBackControls = Obj("ExBackControls", gsh.excavatorControls);
        gsh.joystickControls = Obj("Joystick", gsh.excavatorControls);
        gsh.ExArrowControls = Obj("ArrowControls", ui, false);
        gsh.environment = Obj("Environment", null, false);

        // One array is shared by GameManager and every level view, and the loop below fills it
        // after assignment, so all holders see the same vehicles.
        GameObject[] vehicles = new GameObject[7];
        GameManager gm = Add<GameManager>("GameManager");
        gm.vehicles = vehicles;
        // The RCC camera starts inactive, while ExCamera with SmoothFollow starts active.
        gm.rccCamera = Add<RCC_Camera>("RCCCamera", null, false).gameObject;
        Add<SmoothFollow>("ExCamera");
        GameObject front = Obj("FrontTools");
        // Only the mud bucket starts active; the Lifter's Rod child is tagged "rod".
        gm.frontParts = new[] { Obj("MudBucket", front), Obj("Jack", front, false), Obj("Lifter", front, false) };
        Obj("Rod", gm.frontParts[2], true, "rod");
        string[] names = { "GreyExcavator", "RedExcavator", "YellowExcavator", "TransportTruck", "SandPickUp", "DumpTruck", "Tractor" };
        for (int i = 0; i < 7; i++)
        {
            vehicles[i] = Obj(names[i], null, false, "Player");
            // This skips indices 3, 5 and 6, so only the three excavators (0 to 2) and the sand
            // pick-up (4) get driving and rear-arm scripts.
            if (i > 2 && i != 4) continue;
            vehicles[i].AddComponent<CarControllerEX>();
            RearArron arm = vehicles[i].AddComponent<RearArron>();
            arm.arrow = Obj("Arrow", vehicles[i]).transform;
            arm.rode = Obj("Rode", vehicles[i]).transform;
            arm.piston = Obj("Piston", vehicles[i]).transform;
            arm.elbow = Obj("Elbow", vehicles[i]).transform;
            arm.bucket = Obj("Bucket", vehicles[i]).transform;
            arm.pistonRode = Obj("PistonRode", vehicles[i]).transform;
            // The sand pick-up stops here: it gets no front arm, grab or excavator parts list.
            if (i == 4) continue;
            vehicles[i].AddComponent<FrontArrow>().frontBucket = Obj("FrontBucket", vehicles[i]).transform;
            Ticks grab = Add<Ticks>("Grab", vehicles[i], false);
            grab.leftJaw = Obj("LeftJaw", grab.gameObject).transform;
            grab.rightJaw = Obj("RightJaw", grab.gameObject).transform;
            // Each excavator's tools are rear bucket, hammer (tagged "Buffle") and grab, with only
            // the rear bucket active, kept per excavator in GameManager.
            GameObject[] parts = { Obj("Rear Bucket", vehicles[i]), Obj("Hammer", vehicles[i], false, "Buffle"), grab.gameObject };
            if (i == 0) gm.excavatorpartsA = parts;
            if (i == 1) gm.excavatorpartsB = parts;
            if (i == 2) gm.excavatorpartsC = parts;
        }

        UIHnadler uih = Add<UIHnadler>("UIHandler");
        uih.GameManagerhandler = gm;
        uih.resetBg = Add<Animation>("ResetPanel", ui).gameObject;
        uih.colorslider = Add<Animation>("ColorSlider", ui).gameObject;
        uih.backcontrolsslider = Add<Animation>("BackControlsSlider", ui).gameObject;
        uih.frontcontrolsslider = Add<Animation>("FrontControlsSlider", ui).gameObject;
        uih.frontslider = Obj("FrontSlider", ui);
        uih.pawslider = Obj("PawSlider", ui, false);
        uih.dot = Objs("BackToolDot", 3, ui);
        uih.dotfront = Objs("FrontToolDot", 3, ui);
        uih.mat = Asset<Material>("ExcavatorMaterial");
        uih.excavatorTextures = new[] { Asset<Texture>("White"), Asset<Texture>("Red"), Asset<Texture>("Yellow") };
        uih.objHint = new GameObject[0];
        uih.helpText = Obj("HelpText", ui, false);
        uih.helpControls = Obj("HelpControls", ui, false);
        Obj("HelpControlsFront", uih.helpControls);
        GameObject colorButton = uih.colorButton = Obj("ColorButton", ui);
        uih.touchPad = Obj("TouchPad", ui, false);
        uih.touchOn = Obj("TouchOn", ui);
        uih.touchOff = Obj("TouchOff", ui, false);
        uih.animatedArrow = new GameObject[0];

        // Level0 gets a handler with no fields set; levels 1 to 8 below are built fully and all
        // start inactive.
        GameObject levels = gsh.totalLevels_Parent = Obj("Levels");
        Obj("Level0", levels, false).AddComponent<LevelViewModel_Handler>();
        for (int n = 1; n <= 8; n++)
        {
            GameObject level = Obj("Level" + n, levels, false);
            LevelViewModel_Handler view = level.AddComponent<LevelViewModel_Handler>();
            view.vehicles = vehicles;
            view.gm = gm;
            view.rcccamera = gm.rccCamera;
            view.bar = bar;
            view.counterbar = counterBar;
            view.colorButton = colorButton;
            view.spawnPos = Obj("L" + n + "Spawn", level).transform;
            // Spawns sit 100 apart on x, and the reset point is 20 back on z: level 3 spawns at
            // (300, 0, 0) and resets at (300, 0, -20).
            view.spawnPos.position = new Vector3(n * 100, 0, 0);
            // Both spawn fields point to one transform.
            view.spawnPos2 = view.spawnPos;
            view.resetPos = Obj("L" + n + "ResetPoint", level).transform;
            view.resetPos.position = new Vector3(n * 100, 0, -20);
            view.secObjective = new[] { "Follow the arrow to the next task." };
            // Each level has two tasks: Task0 starts active and Task1 inactive.
            view.No_of_task = new[] { Obj("L" + n + "Task0", level), Obj("L" + n + "Task1", level, false) };
            view.cutscene1 = Obj("L" + n + "CutScene", level, false);
            view.DummyHencock = Obj("L" + n + "DummyTruck", level, false);
            Obj("L" + n + "DummyDump", view.DummyHencock, false);
            view.DummyHouse = Obj("L" + n + "DummyHouse", level, false);
            view.house = Add<Animation>("L" + n + "House", view.cutscene1).gameObject;
            view.cleaner = Add<Animation>("L" + n + "Cleaner", view.cutscene1);
            // Objectives runs after the vehicle loop, so the red excavator's RearArron, which
            // level 4 reads, already exists.
            Objectives(n, view, gsh, gm);
        }
    }

    /// <summary>
    /// Trigger objects are active and carry a BoxCollider beside the returned component.
    /// </summary>
    static T Trigger<T>(string name, GameObject parent, string tag = "Untagged") where T : Component, new()
    {
        GameObject go = Obj(name, parent, true, tag);
        go.AddComponent<BoxCollider>();
        return go.AddComponent<T>();
    }

    static void Parking(string name, GameObject parent, bool isFinal)
    {
        Trigger<VehicleParking_Handler>(name, parent).isFinal = isFinal;
    }

    static AudioSource Sound(string name, GameObject parent)
    {
        return Add<AudioSource>(name, parent);
    }

    /// <summary>
    /// The parent and each of its count active children get a kinematic Rigidbody.
    /// </summary>
    static void Breakable(GameObject parent, string name, int count)
    {
        parent.AddComponent<Rigidbody>().isKinematic = true;
        foreach (GameObject part in Objs(name, count, parent, true)) part.AddComponent<Rigidbody>().isKinematic = true;
    }

    /// <summary>Places in level n the objectives that its scripts serve.</summary>
    static void Objectives(int n, LevelViewModel_Handler view, Gameplay_Script_Handler gsh, GameManager gm)
    {
        // task is the active first task and next the inactive second one, so objectives placed
        // under next start hidden.
        GameObject task = view.No_of_task[0], next = view.No_of_task[1], cut = view.cutscene1;
        switch (n)
        {
            case 1:
                view.objectiveText = "Drive the truck to the parking spot without falling into the water.";
                view.containsCutScene = true;
                // Levels 1 and 7 switch their cutscene root on and set containsCutScene.
                cut.SetActive(true);
                SandCutScene sandCut = cut.AddComponent<SandCutScene>();
                sandCut.dustParticles = Obj("L1Dust", cut, false);
                sandCut.sandIntruck = Obj("L1SandInTruck", cut, false);
                Parking("L1Parking1", task, false);
                // The final parking sits under the second task; the first one sits under the first
                // task.
                Parking("L1Parking2", next, true);
                WaterScript water = Trigger<WaterScript>("L1Water", task);
                // The splash UI hangs under the gameplay UI root, hidden.
                water.waterSplashUI = Obj("WaterSplash", gsh.gameObject, false);
                water.gameObject.AddComponent<Renderer>().material = Asset<Material>("Water");
                water.gameObject.AddComponent<textureOffset>();
                Trigger<sandTriger>("L1SoftSand", task);
                break;
            case 2:
                view.objectiveText = "Drive the excavator to the site without hitting anyone.";
                Trigger<CharacterAnimScript>("L2Passenger", task, "Passenger").gameObject.AddComponent<Animation>();
                Parking("L2Parking", task, true);
                break;
            case 3:
                view.objectiveText = "Cut down the two trees, then carry the box to its parking.";
                // The trees are built in reverse so each knows its next point: Tree1 points to
                // Tree2, which starts inactive, and Tree2 points to L3TreesDone.
                TreeCutting tree2 = Tree("L3Tree2", task, Obj("L3TreesDone", task, false));
                tree2.gameObject.SetActive(false);
                Tree("L3Tree1", task, tree2.gameObject);
                ForkLifterCamTriger zone = Trigger<ForkLifterCamTriger>("L3BoxZone", task);
                zone.miniCam = Obj("L3MiniCam", task, false);
                zone.frontSlider = Obj("L3FrontSlider", task, false);
                Trigger<BoxPickUpTriger>("L3Box", task);
                // The box parking is tagged "parking" with its collider disabled, and the parking
                // zone holds a reference to it.
                GameObject boxParking = Obj("L3BoxParking", task, true, "parking");
                boxParking.AddComponent<BoxCollider>().enabled = false;
                Trigger<ForkLifterParkingTriger>("L3ParkingZone", task).parking = boxParking;
                Obj("L3Base", task, true, "base").AddComponent<BoxCollider>();
                break;
            case 4:
                view.objectiveText = "Dig the sand and dump it into the truck.";
                // Index 1 is RedExcavator, whose elbow and bucket from the loop are shared by the
                // pile and the dump trigger.
                GameObject red = view.vehicles[1];
                Escavator_Hand_Sand_Detector pile = Trigger<Escavator_Hand_Sand_Detector>("L4SandPile", task);
                pile.inHandSand = Obj("SandInHand", red, false);
                pile.turn_on_hand_dumper_Script = true;
                pile.gm = gm;
                pile.arrow3 = red.GetComponent<RearArron>().elbow.gameObject;
                pile.bucket = red.GetComponent<RearArron>().bucket.gameObject;
                pile.joysticControl = gsh.joystickControls;
                Hand_Over_Dump_Truck dump = Trigger<Hand_Over_Dump_Truck>("L4TruckDump", task);
                // The dump trigger's script starts disabled; the pile holds its object.
                dump.enabled = false;
                pile.DumpingTrigger = dump.gameObject;
                dump.sandParticles = Obj("L4SandParticles", task, false);
                dump.sand_InHand = pile.inHandSand;
                dump.sandDumped_Tipper = Obj("L4TipperSand", task, false);
                dump.mudFall = Obj("L4MudFall", task, false);
                dump.mudPatch = Obj("L4MudPatch", task, false);
                // Three truck sand objects, inactive by default.
                dump.sands_InDumpTruck = Objs("L4TruckSand", 3, task);
                dump.inDumpTruck = true;
                dump.arrow3 = pile.arrow3;
                dump.bucket = pile.bucket;
                dump.camAnimated = Add<Animation>("L4CutSceneCamera", task);
                Obj("Cube", red).AddComponent<BoxCollider>();
                Parking("L4Parking", task, false);
                // The sand collector goes on vehicle 4, the sand pick-up, with six inactive bucket
                // sand objects; its count texts sit under the hidden second task.
                SandPatchCollector collector = view.vehicles[4].AddComponent<SandPatchCollector>();
                collector.sandInBucket = Objs("BucketSand", 6, view.vehicles[4]);
                collector.sandObjtext = Add<Text>("SandCount", next);
                SandPatchCounter patches = Add<SandPatchCounter>("L4SandPatches", next);
                patches.totalObj = Add<Text>("SandTotal", next);
                // Five active patches tagged "sandpatch" hang under the counter.
                Objs("L4Patch", 5, patches.gameObject, true, "sandpatch");
                break;
            case 5:
                view.objectiveText = "Break the road, clear the stones and pull down the houses.";
                GameObject road = Trigger<RoadDestroyed>("L5Road", task).gameObject;
                // The road and its 13 pieces get kinematic bodies.
                Breakable(road, "L5RoadPiece", 13);
                Trigger<StoneExitScript>("L5StoneArea", task);
                // Fourteen active stones are tagged "Cube".
                Objs("L5Stone", 14, task, true, "Cube");
                // Eleven walls, each a trigger with three bricks, its own hidden camera and its
                // own sound object.
                for (int i = 0; i < 11; i++)
                {
                    houseDestroyed wall = Trigger<houseDestroyed>("L5Wall" + i, task);
                    Breakable(wall.gameObject, "L5Wall" + i + "Brick", 3);
                    wall.cutScenecamear = Obj("L5WallCamera" + i, task, false);
                    wall.destructionSound = Sound("L5WallSound" + i, task);
                }
                // The building is made with Add rather than Trigger, so it gets no BoxCollider; it
                // has four floor parts.
                DestroyBuliding building = Add<DestroyBuliding>("L5Building", task);
                Breakable(building.gameObject, "L5Floor", 4);
                building.cutScenecamear = Obj("L5BuildingCamera", task, false);
                building.destructionSound = Sound("L5BuildingSound", task);
                building.dustParticles = Obj("L5Dust", task, false);
                break;
            case 6:
                view.objectiveText = "Collect the waste on the beach with the tractor.";
                // The tractor, vehicle 6, holds the collector and its beep source, and its count
                // text goes under the counter bar.
                BeachWasteCollecter cleaner = view.vehicles[6].AddComponent<BeachWasteCollecter>();
                cleaner.beep = view.vehicles[6].AddComponent<AudioSource>();
                cleaner.CollectedObj = Add<Text>("WasteCount", view.counterbar);
                GarbageCollecterCounter waste = Add<GarbageCollecterCounter>("L6Waste", task);
                waste.totalObj = Add<Text>("WasteTotal", view.counterbar);
                // Eight active waste objects tagged "cleaner".
                Objs("L6Waste", 8, waste.gameObject, true, "cleaner");
                break;
            case 7:
                view.objectiveText = "Take the sand to the dumping spot.";
                view.containsCutScene = true;
                // The cutscene root is switched on, but no cutscene script is added for this
                // level.
                cut.SetActive(true);
                Parking("L7Parking", task, false);
                break;
            case 8:
                view.objectiveText = "Bring the building material to the plot.";
                Parking("L8Parking", task, false);
                break;
        }
    }

    /// <summary>
    /// The tree trigger keeps a standing tree active beside it, while the in-hand and falling
    /// trees, arm animation and fade are hidden under its inactive cutscene.
    /// </summary>
    static TreeCutting Tree(string name, GameObject parent, GameObject nextPoint)
    {
        TreeCutting tree = Trigger<TreeCutting>(name, parent);
        tree.nextPoint = nextPoint;
        tree.cutscene = Obj(name + "CutScene", parent, false);
        tree.treeInHand = Obj(name + "InHand", tree.cutscene, false);
        tree.treeInHandfalling = Obj(name + "Falling", tree.cutscene, false);
        tree.deadtree = Obj(name + "Standing", parent);
        tree.Arrow = Add<Animation>(name + "Arm", tree.cutscene);
        tree.fadeimage = Obj(name + "Fade", tree.cutscene, false);
        return tree;
    }
}
