/*
 * Sets up the player's vehicle and scene objects for the selected level, then moves the level
 * through its tasks. Awake copies the level number from Gameplay_Script_Handler.gsh and branches
 * on it: some levels run a timed cut scene first, while others activate one entry of vehicles at
 * once. Each method ending in Active writes a fixed index into the static GameConstant.vehicleNo,
 * enables that vehicle at spawnPos, points the RCC_Camera at it and switches the control set.
 * ResetPosition, NextVehicle, SandPickUp and the TreeCut methods then act on whatever index that
 * static holds. NextTask reveals the next No_of_task object and either swaps vehicles or runs a
 * timed ending that calls level_complete_dailoug.
 */
using UnityEngine;
using System.Collections;

public class LevelViewModel_Handler : MonoBehaviour
{
    [Header("### Primary and Secondary Objective Text ###")]
    public string objectiveText;
    public string[] secObjective;
    [Header("### Does it contain a Cut Scene? ###")]
    [Header("-- Leave it unchecked if does not contain any cut scene --")]
    public bool containsCutScene;
    /// <summary>
    /// Starts at 1, so the first NextTask call shows No_of_task[1] and this class never activates
    /// No_of_task[0].
    /// </summary>
    public int task_counter = 1;
    public GameObject cutscene1;
    /// <summary>
    /// Indexed by fixed numbers set in this class: 0 to 2 are the grey, red and yellow excavators,
    /// 3 the transport truck, 4 the SandPickUp vehicle, 5 the dump truck and 6 the tractor. Level 6
    /// therefore needs at least seven entries.
    /// </summary>
    public GameObject[] vehicles;
    public GameObject[] No_of_task;
    public GameObject dummyTruck;
    public GameObject rcccamera;
    public int selectedLevel_Prefs;
    public GameManager gm;
    public Transform spawnPos;
    public Transform spawnPos2;
    public Transform resetPos;
    public GameObject bar;
    public GameObject counterbar;
    public GameObject DummyHencock;
    public GameObject DummyHouse;
    public Animation cleaner;
    Animation anim;
    public GameObject house;
    public GameObject colorButton;

    /// <summary>
    /// Delays the primary objectives by 16 s on level 1 and by 6 s on level 7, and shows them at
    /// once on any other level. The 16 s is one second longer than Delay's 15 s cut scene wait, and
    /// the 6 s is shorter than CutSceneDelay's total of 8.5 s.
    /// </summary>
    public IEnumerator cutSceneInitilized()
    {
        if (selectedLevel_Prefs == 1)
        {
            yield return new WaitForSeconds(16.0f);
        }
        else if (selectedLevel_Prefs == 7)
        {
            yield return new WaitForSeconds(6.0f);
        }

        Gameplay_Script_Handler.gsh.showPrimaryObjectives();
    }

    void Awake()
    {
        // gsh must already be assigned when this Awake runs, or this line throws; the copied
        // number selects one branch below.
        selectedLevel_Prefs = Gameplay_Script_Handler.gsh.selectedLevel_Prefs;
        Debug.Log(selectedLevel_Prefs);

        // Delay runs synchronously up to its first yield. On levels 3 and 5 the grey excavator is
        // therefore active before Awake returns, while level 1 enters its 15 s cut scene.
        if (selectedLevel_Prefs == 1 || selectedLevel_Prefs == 3 || selectedLevel_Prefs == 5)
        {
            StartCoroutine(Delay());
        }
        else if (selectedLevel_Prefs == 6)
        {
            // Level 6 drives the tractor and swaps the progress bar for counterbar. TractorActive
            // enables the RCC controls, and the excavator controls are turned off afterwards.
            TractorActive();
            bar.SetActive(false);
            counterbar.SetActive(true);
            Gameplay_Script_Handler.gsh.ExControlsDeActive();
        }
        else if (selectedLevel_Prefs == 7)
        {
            // Level 7 hides every excavator control and the color button while CutSceneDelay
            // plays. No vehicle is active until that coroutine ends 8.5 s later.
            Gameplay_Script_Handler.gsh.ExFrontControlsDeActive();
            Gameplay_Script_Handler.gsh.ExBackControlsDeActive();
            Gameplay_Script_Handler.gsh.ExJoysticControlsHide();
            bar.SetActive(false);
            colorButton.SetActive(false);
            StartCoroutine(CutSceneDelay());
        }
        else if (selectedLevel_Prefs == 4)
        {
            // vehicleNo is set to 0 only so that the grey excavator gets hidden;
            // RedExcavetorActive then overwrites it with 1.
            GameConstant.vehicleNo = 0;
            vehicles[GameConstant.vehicleNo].SetActive(false);
            RedExcavetorActive();
        }
        else if (selectedLevel_Prefs == 8)
        {
            // Level 8 drives the transport truck with the dummy house shown instead of the dummy
            // Hencock. The excavator controls are hidden after TransportTruckActive has enabled
            // the RCC controls.
            bar.SetActive(false);
            vehicles[0].SetActive(false);
            DummyHencock.SetActive(false);
            DummyHouse.SetActive(true);
            TransportTruckActive();
            Gameplay_Script_Handler.gsh.ExFrontControlsDeActive();
            Gameplay_Script_Handler.gsh.ExBackControlsDeActive();
            Gameplay_Script_Handler.gsh.ExJoysticControlsHide();
        }

        else if (selectedLevel_Prefs == 5)
        {
            bar.SetActive(false);
            GameConstant.vehicleNo = 0;
            vehicles[GameConstant.vehicleNo].SetActive(false);
            YellowExcavetorActive();
        }

        else if (selectedLevel_Prefs == 2)
        {
            // Same as the level 4 setup, except that the bar and the three excavator control
            // groups are hidden first. RedExcavetorActive then calls ExControlsActive.
            bar.SetActive(false);
            Gameplay_Script_Handler.gsh.ExFrontControlsDeActive();
            Gameplay_Script_Handler.gsh.ExBackControlsDeActive();
            Gameplay_Script_Handler.gsh.ExJoysticControlsHide();
            GameConstant.vehicleNo = 0;
            vehicles[GameConstant.vehicleNo].SetActive(false);
            RedExcavetorActive();
        }
    }

    /// <summary>
    /// Reveals the next task object, then picks the follow-up by level. Example: the first call
    /// shows No_of_task[1] and leaves task_counter at 2. Once task_counter reaches
    /// No_of_task.Length, the indexer throws IndexOutOfRangeException.
    /// </summary>
    public void NextTask()
    {
        No_of_task[task_counter].SetActive(true);
        task_counter++;

        // Levels 7 and 8 end the level after a timed scene, level 4 swaps to the sand vehicle, and
        // every other level hands over to the transport truck.
        if (selectedLevel_Prefs == 7)
        {
            StartCoroutine(SandDump());
        }
        else if (selectedLevel_Prefs == 8)
        {
            StartCoroutine(HouseBuild());
        }

        else if (selectedLevel_Prefs == 4)
        {
            SandPickUp();
        }
        else
        {
            NextVehicle();
        }
    }

    /// <summary>
    /// Plays the dump animation on cleaner: wait 4 s, play dumpStart, wait 3 s, play dumpclose,
    /// wait 1.5 s. The dump truck takes over 8.5 s after Awake, and then the cut scene object is
    /// hidden.
    /// </summary>
    IEnumerator CutSceneDelay()
    {
        yield return new WaitForSeconds(4.0f);
        cleaner.Play("dumpStart");
        yield return new WaitForSeconds(3.0f);
        cleaner.Play("dumpclose");
        yield return new WaitForSeconds(1.5f);
        DumpTruckActive();
        cutscene1.SetActive(false);
    }


    /// <summary>
    /// Shared activation steps: set the static index, enable the vehicle, enable the camera before
    /// handing it the car, place the car at spawnPos, then enable the excavator controls. The red
    /// and yellow variants differ only in the index.
    /// </summary>
    public void GreyExcavetorActive()
    {
        GameConstant.vehicleNo = 0;
        vehicles[GameConstant.vehicleNo].SetActive(true);
        rcccamera.SetActive(true);
        rcccamera.GetComponent<RCC_Camera>().SetPlayerCar(vehicles[GameConstant.vehicleNo]);
        vehicles[GameConstant.vehicleNo].transform.position = spawnPos.position;
        vehicles[GameConstant.vehicleNo].transform.rotation = spawnPos.rotation;
        Gameplay_Script_Handler.gsh.ExControlsActive();
    }

    /// <summary>
    /// On level 1 this hides the excavator controls and the bar, lets cutscene1 play for 15 s, then
    /// gives control to the transport truck. Any other level gets the grey excavator with no wait.
    /// </summary>
    IEnumerator Delay()
    {
        if (selectedLevel_Prefs == 1)
        {
            Gameplay_Script_Handler.gsh.ExFrontControlsDeActive();
            Gameplay_Script_Handler.gsh.ExBackControlsDeActive();
            Gameplay_Script_Handler.gsh.ExJoysticControlsHide();

            bar.SetActive(false);
            yield return new WaitForSeconds(15.0f);
            TransportTruckActive();
            cutscene1.SetActive(false);
        }
        else
        {
            GreyExcavetorActive();
        }

    }

    public void RedExcavetorActive()
    {
        GameConstant.vehicleNo = 1;
        vehicles[GameConstant.vehicleNo].SetActive(true);
        rcccamera.SetActive(true);
        rcccamera.GetComponent<RCC_Camera>().SetPlayerCar(vehicles[GameConstant.vehicleNo]);
        vehicles[GameConstant.vehicleNo].transform.position = spawnPos.position;
        vehicles[GameConstant.vehicleNo].transform.rotation = spawnPos.rotation;
        Gameplay_Script_Handler.gsh.ExControlsActive();
    }

    public void YellowExcavetorActive()
    {
        GameConstant.vehicleNo = 2;
        vehicles[GameConstant.vehicleNo].SetActive(true);
        rcccamera.SetActive(true);
        rcccamera.GetComponent<RCC_Camera>().SetPlayerCar(vehicles[GameConstant.vehicleNo]);
        vehicles[GameConstant.vehicleNo].transform.position = spawnPos.position;
        vehicles[GameConstant.vehicleNo].transform.rotation = spawnPos.rotation;

        Gameplay_Script_Handler.gsh.ExControlsActive();
    }

    /// <summary>
    /// The trucks and the tractor switch on the RCC controls, while the three excavators switch on
    /// the excavator controls.
    /// </summary>
    public void TransportTruckActive()
    {
        GameConstant.vehicleNo = 3;
        vehicles[GameConstant.vehicleNo].SetActive(true);
        rcccamera.SetActive(true);
        rcccamera.GetComponent<RCC_Camera>().SetPlayerCar(vehicles[GameConstant.vehicleNo]);
        vehicles[GameConstant.vehicleNo].transform.position = spawnPos.position;
        vehicles[GameConstant.vehicleNo].transform.rotation = spawnPos.rotation;

        Gameplay_Script_Handler.gsh.RccControlsActive();
    }

    public void TractorActive()
    {
        GameConstant.vehicleNo = 6;
        vehicles[GameConstant.vehicleNo].SetActive(true);
        rcccamera.SetActive(true);
        rcccamera.GetComponent<RCC_Camera>().SetPlayerCar(vehicles[GameConstant.vehicleNo]);
        vehicles[GameConstant.vehicleNo].transform.position = spawnPos.position;
        vehicles[GameConstant.vehicleNo].transform.rotation = spawnPos.rotation;

        Gameplay_Script_Handler.gsh.RccControlsActive();
    }

    /// <summary>
    /// Same steps as the other activators, except that the car is placed before the camera is
    /// enabled.
    /// </summary>
    public void DumpTruckActive()
    {
        GameConstant.vehicleNo = 5;
        vehicles[GameConstant.vehicleNo].SetActive(true);
        vehicles[GameConstant.vehicleNo].transform.position = spawnPos.position;
        vehicles[GameConstant.vehicleNo].transform.rotation = spawnPos.rotation;

        rcccamera.SetActive(true);
        rcccamera.GetComponent<RCC_Camera>().SetPlayerCar(vehicles[GameConstant.vehicleNo]);
        Gameplay_Script_Handler.gsh.RccControlsActive();
    }

    /// <summary>
    /// Moves whichever vehicle GameConstant.vehicleNo currently points at to resetPos; only
    /// position and rotation are changed.
    /// </summary>
    public void ResetPosition()
    {
        vehicles[GameConstant.vehicleNo].transform.position = resetPos.position;
        vehicles[GameConstant.vehicleNo].transform.rotation = resetPos.rotation;
    }

    /// <summary>
    /// Hides the current vehicle and its excavator controls before TransportTruckActive places the
    /// truck at the same spawnPos.
    /// </summary>
    public void NextVehicle()
    {
        vehicles[GameConstant.vehicleNo].SetActive(false);
        Gameplay_Script_Handler.gsh.ExControlsDeActive();
        GameConstant.vehicleNo = 3;
        TransportTruckActive();

    }

    /// <summary>
    /// Level 8 ending: after 0.5 s the house cut scene replaces the player's vehicle and camera.
    /// The house's Animation must contain a clip named Scene. At speed 0.2 the clip plays five
    /// times slower than authored, and the level completes 12 s later whatever the clip's length.
    /// </summary>
    IEnumerator HouseBuild()
    {
        yield return new WaitForSeconds(0.5f);
        cutscene1.SetActive(true);
        vehicles[GameConstant.vehicleNo].SetActive(false);
        rcccamera.SetActive(false);
        anim = house.GetComponent<Animation>();
        anim["Scene"].speed = 0.2f;
        anim.Play();
        Gameplay_Script_Handler.gsh.RccControlsDeActive();
        yield return new WaitForSeconds(12.0f);
        Gameplay_Script_Handler.gsh.level_complete_dailoug();
    }

    /// <summary>
    /// Level 4 sand pick-up: swaps the current vehicle for vehicles[4] and turns the RCC camera
    /// off.
    /// </summary>
    public void SandPickUp()
    {
        vehicles[GameConstant.vehicleNo].SetActive(false);
        GameConstant.vehicleNo = 4;
        vehicles[GameConstant.vehicleNo].SetActive(true);
        rcccamera.SetActive(false);
        // vehicles[4] has to be enabled before this search, because FindObjectOfType skips
        // inactive objects.
        gm.currentController = FindObjectOfType<CarControllerEX>();
        Gameplay_Script_Handler.gsh.ExBackControlsDeActive();
        Gameplay_Script_Handler.gsh.ExFrontControlsDeActive();
        Gameplay_Script_Handler.gsh.ExControlsDeActive();
        Gameplay_Script_Handler.gsh.ExArrowControlsActive();

        colorButton.SetActive(false);
    }

    /// <summary>
    /// Hides the current vehicle, the camera and the excavator controls. TreeCutVehicleActive
    /// reverses these same three steps using whatever vehicleNo holds at that time.
    /// </summary>
    public void TreeCutVehicleHide()
    {
        vehicles[GameConstant.vehicleNo].SetActive(false);
        rcccamera.SetActive(false);
        Gameplay_Script_Handler.gsh.ExControlsDeActive();

    }

    public void TreeCutVehicleActive()
    {
        vehicles[GameConstant.vehicleNo].SetActive(true);
        rcccamera.SetActive(true);
        Gameplay_Script_Handler.gsh.ExControlsActive();
    }

    /// <summary>
    /// Level 7 ending: after 1 s the dump truck and its controls are removed, and DummyHencock is
    /// shown with its first child, which must exist. The level-complete dialog follows 8 s later.
    /// </summary>
    IEnumerator SandDump()
    {
        yield return new WaitForSeconds(1.0f);
        vehicles[GameConstant.vehicleNo].SetActive(false);
        Gameplay_Script_Handler.gsh.RccControlsDeActive();
        rcccamera.SetActive(false);
        DummyHencock.SetActive(true);
        DummyHencock.transform.GetChild(0).gameObject.SetActive(true);
        yield return new WaitForSeconds(8.0f);
        Gameplay_Script_Handler.gsh.level_complete_dailoug();
    }
}
