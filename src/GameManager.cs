/*
 * Routes on-screen button presses and joystick axes to the components of whichever vehicle is
 * active, switches among three vehicles while keeping the current pose, and swaps the attachment
 * objects shown on each vehicle. Start records the static instance and finds the first active
 * CarControllerEX; VehicleUpdate then cycles vehicleCount and calls VehicleChangeButton, which
 * hides the old vehicle, updates GameConstant.vehicleNo, shows the new one and finds its
 * controller again. Most input handlers come in Active/Stop pairs that pass true on press and
 * false on release. Update sets the elbow and bucket flags from the axes every frame, and Buffle
 * starts a coroutine that keeps pulsing the rod while isBuffle stays set.
 */
using System.Collections;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Indexed both by GameConstant.vehicleNo and by the fixed 0..2 loop in VehicleChangeButton, so
    /// it must hold at least three vehicles.
    /// </summary>
    public GameObject[] vehicles;
    /// <summary>
    /// Index of the selected vehicle; VehicleUpdate steps it 0, 1, 2, then back to 0.
    /// </summary>
    public int vehicleCount;

    /// <summary>
    /// Receives every driving and arm command; it is found again after each switch, and all
    /// handlers except the Tucks ones skip their call while it is null.
    /// </summary>
    public CarControllerEX currentController;
    /// <summary>
    /// Assigned in Ticks(); the Tucks handlers use it without a null check, so it must be set in
    /// the inspector or by Ticks() before they run.
    /// </summary>
    public Ticks ticks;
    /// <summary>
    /// One array per vehicle: element 0 is shown by Bucket(), 1 by Buffle() and 2 by Ticks(), and
    /// each of those methods hides the other two.
    /// </summary>
    public GameObject[] excavatorpartsA, excavatorpartsB, excavatorpartsC;
    /// <summary>
    /// Element 0 is shown by FronMudBucket, 1 by FrontJack and 2 by FronLifter.
    /// </summary>
    public GameObject[] frontParts;
    /// <summary>
    /// Set by Buffle and cleared by Bucket and Ticks; BuffleAnim checks it to decide whether to
    /// loop again.
    /// </summary>
    public bool isBuffle;
    public GameObject rccCamera;

    /// <summary>
    /// Pose taken from the outgoing vehicle and applied to the incoming one in VehicleUpdate.
    /// </summary>
    Vector3 currentPosition;
    Quaternion currentRotation;
    /// <summary>
    /// Set in Start, so it is null until this component's Start has run; if more than one instance
    /// exists, the last one to start wins.
    /// </summary>
    public static GameManager gm;

    /// <summary>
    /// Drive the elbow and bucket in Update; they are public and are not read from the axes while
    /// inTrigger is true, so the last values written stay in effect.
    /// </summary>
    public float xInput, yInput;
    public bool inTrigger;

    void Start()
    {
        gm = this;

        // FindObjectOfType skips inactive objects, so this picks whichever vehicle is active in
        // the scene at start, or null if none is.
        currentController = FindObjectOfType<CarControllerEX>();

        if (currentController != null)
        {
            currentPosition = currentController.transform.position;
            currentRotation = currentController.transform.rotation;
        }
    }

    public void VehicleUpdate()
    {
        // Read before VehicleChangeButton runs, while vehicleNo still names the vehicle that is
        // about to be hidden.
        currentPosition =
            vehicles[GameConstant.vehicleNo].transform.position;
        currentRotation =
            vehicles[GameConstant.vehicleNo].transform.rotation;
        // Wraps the index, for example 1 becomes 2 and 2 becomes 0.
        vehicleCount = (vehicleCount + 1) % 3;
        VehicleChangeButton();
        // By now VehicleChangeButton has set vehicleNo to the new index, so the saved pose moves
        // onto the newly shown vehicle.
        vehicles[GameConstant.vehicleNo].transform.position = currentPosition;
        vehicles[GameConstant.vehicleNo].transform.rotation =
            Quaternion.Euler(currentRotation.eulerAngles.x,
                             currentRotation.eulerAngles.y,
                             currentRotation.eulerAngles.z);
    }
    /// <summary>
    /// The three branches do the same thing; for a vehicleCount outside 0..2 none of them runs,
    /// currentController is not refreshed, and the loop below hides all three vehicles.
    /// </summary>
    public void VehicleChangeButton()
    {
        if (vehicleCount == 0)
        {
            // Hiding has to happen before vehicleNo is reassigned, because only the old value
            // names the vehicle being replaced. Activation has to come before the search, since
            // FindObjectOfType would not see an inactive vehicle.
            vehicles[GameConstant.vehicleNo].SetActive(false);
            GameConstant.vehicleNo = vehicleCount;
            vehicles[GameConstant.vehicleNo].SetActive(true);
            currentController = FindObjectOfType<CarControllerEX>();
        }
        else if (vehicleCount == 1)
        {
            vehicles[GameConstant.vehicleNo].SetActive(false);
            GameConstant.vehicleNo = vehicleCount;
            vehicles[GameConstant.vehicleNo].SetActive(true);
            currentController = FindObjectOfType<CarControllerEX>();
        }
        if (vehicleCount == 2)
        {
            vehicles[GameConstant.vehicleNo].SetActive(false);
            GameConstant.vehicleNo = vehicleCount;
            vehicles[GameConstant.vehicleNo].SetActive(true);
            currentController = FindObjectOfType<CarControllerEX>();
        }

        // Leaves exactly one of the first three vehicles active, the one at vehicleCount, whatever
        // state they were in before.
        for (int i = 0; i < 3; i++)
        {
            vehicles[i].SetActive(i == vehicleCount);
        }
    }
    /// <summary>
    /// Called on press; GasStop is called on release. With no controller, both do nothing.
    /// </summary>
    public void Gas()
    {
        if (currentController != null)
        {
            currentController.RaceButton(true);
        }
    }
    public void GasStop()
    {
        if (currentController != null)
        {
            currentController.RaceButton(false);
        }
    }

    public void Reverse()
    {

        if (currentController != null)
        {
            currentController.ReverseButton(true);
        }
    }
    public void ReverseStop()
    {
        if (currentController != null)
        {
            currentController.ReverseButton(false);
        }
    }
    public void RighTurn()
    {
        if (currentController != null)
        {
            currentController.RightButton(true);
        }
    }

    public void RighTurnStop()
    {
        if (currentController != null)
        {
            currentController.RightButton(false);
        }
    }
    public void LeftTurn()
    {
        if (currentController != null)
        {
            currentController.LeftButton(true);
        }
    }

    public void LeftTurnStop()
    {
        if (currentController != null)
        {
            currentController.LeftButton(false);
        }
    }
    /// <summary>
    /// Each Back* handler looks up RearArron on the controller's GameObject at every call, so that
    /// component must sit on the same object as CarControllerEX.
    /// </summary>
    public void BackArrowLeftMoveActive()
    {
        if (currentController != null)
        {
            currentController.GetComponent<RearArron>().BackArrowLeftMove(true);

        }
    }

    public void BackArrowLeftMoveStop()
    {
        if (currentController != null)
        {
            currentController.GetComponent<RearArron>().BackArrowLeftMove(false);
        }
    }

    public void BackArrowRightMoveActive()
    {
        if (currentController != null)
        {
            currentController.GetComponent<RearArron>().BackArrowRightMove(true);

        }
    }

    public void BackArrowRightMoveStop()
    {
        if (currentController != null)
        {
            currentController.GetComponent<RearArron>().BackArrowRightMove(false);
        }
    }

    public void BackRodeLeftMoveActive()
    {
        if (currentController != null)
        {
            currentController.GetComponent<RearArron>().BackRodeLeftMove(true);

        }
    }

    public void BackRodeLeftMoveStop()
    {
        if (currentController != null)
        {
            currentController.GetComponent<RearArron>().BackRodeLeftMove(false);
        }
    }

    public void BackRodeRightMoveActive()
    {
        if (currentController != null)
        {
            currentController.GetComponent<RearArron>().BackRodeRightMove(true);

        }
    }

    public void BackRodeRightMoveStop()
    {
        if (currentController != null)
        {
            currentController.GetComponent<RearArron>().BackRodeRightMove(false);
        }
    }
    public void BackPistonOpenActive()
    {
        if (currentController != null)
        {
            currentController.GetComponent<RearArron>().BackPistonOpen(true);

        }
    }

    public void BackPistonOpenStop()
    {
        if (currentController != null)
        {
            currentController.GetComponent<RearArron>().BackPistonOpen(false);
        }
    }

    public void BackPistonCloseActive()
    {
        if (currentController != null)
        {
            currentController.GetComponent<RearArron>().BackPistonClose(true);

        }
    }

    public void BackPistonCloseStop()
    {
        if (currentController != null)
        {
            currentController.GetComponent<RearArron>().BackPistonClose(false);
        }
    }
    public void BackPistonElbowOpenActive()
    {
        if (currentController != null)
        {
            currentController.GetComponent<RearArron>().BackPistonElbowOpen(true);

        }
    }

    public void BackPistonElbowOpenStop()
    {
        if (currentController != null)
        {
            currentController.GetComponent<RearArron>().BackPistonElbowOpen(false);
        }
    }
    public void BackPistonElbowCloseActive()
    {
        if (currentController != null)
        {
            currentController.GetComponent<RearArron>().BackPistonElbowClose(true);

        }
    }

    public void BackPistonElbowCloseStop()
    {
        if (currentController != null)
        {
            currentController.GetComponent<RearArron>().BackPistonElbowClose(false);
        }
    }
    public void BackPistonBucketCloseActive()
    {
        if (currentController != null)
        {
            currentController.GetComponent<RearArron>().BackPistonBucketClose(true);

        }
    }

    public void BackPistonBucketCloseStop()
    {
        if (currentController != null)
        {
            currentController.GetComponent<RearArron>().BackPistonBucketClose(false);
        }
    }
    public void BackPistonBucketOpenActive()
    {
        if (currentController != null)
        {
            currentController.GetComponent<RearArron>().BackPistonBucketOpen(true);

        }
    }

    public void BackPistonBucketOpenStop()
    {
        if (currentController != null)
        {
            currentController.GetComponent<RearArron>().BackPistonBucketOpen(false);
        }
    }

    public void BackPistonRodeOpenActive()
    {
        if (currentController != null)
        {
            currentController.GetComponent<RearArron>().BackPistonRodeOpen(true);

        }
    }

    public void BackPistonRodeOpenStop()
    {
        if (currentController != null)
        {
            currentController.GetComponent<RearArron>().BackPistonRodeOpen(false);
        }
    }

    public void BackPistonRodeCloseActive()
    {
        if (currentController != null)
        {
            currentController.GetComponent<RearArron>().BackPistonRodeClose(true);

        }
    }

    public void BackPistonRodeCloseStop()
    {
        if (currentController != null)
        {
            currentController.GetComponent<RearArron>().BackPistonRodeClose(false);
        }
    }

    void Update()
    {
        // While inTrigger is true the axes are not read and xInput and yInput keep their last
        // values.
        if (!inTrigger)
        {
            xInput = CnControls.CnInputManager.GetAxis("ExcavatorHorizontal");
            yInput = CnControls.CnInputManager.GetAxis("ExcavatorVerticle");
        }

        if (currentController != null)
        {
            // Each axis uses ±0.5 thresholds: an xInput of 0.7 gives elbow open true and close
            // false, 0.3 gives both false, and -0.8 gives close true. These flags are rewritten
            // every frame, so a true passed by the matching button handler lasts only until the
            // next Update.
            currentController.GetComponent<RearArron>().BackPistonElbowOpen(xInput > .5f);
            currentController.GetComponent<RearArron>().BackPistonElbowClose(xInput < -.5f);
            currentController.GetComponent<RearArron>().BackPistonBucketOpen(yInput > .5f);
            currentController.GetComponent<RearArron>().BackPistonBucketClose(yInput < -.5f);
        }
    }

    /// <summary>
    /// Front bucket handlers need a FrontArrow on the controller's GameObject.
    /// </summary>
    public void FrontBucketUpActive()
    {
        if (currentController != null)
        {
            currentController.GetComponent<FrontArrow>().FrontBucketUp(true);
        }
    }

    public void FrontBucketUpStop()
    {
        if (currentController != null)
        {
            currentController.GetComponent<FrontArrow>().FrontBucketUp(false);
        }
    }

    public void FrontBucketDownActive()
    {
        if (currentController != null)
        {
            currentController.GetComponent<FrontArrow>().FrontBucketDown(true);
        }
    }

    public void FrontBucketDownStop()
    {
        if (currentController != null)
        {
            currentController.GetComponent<FrontArrow>().FrontBucketDown(false);
        }
    }
    /// <summary>
    /// Passes the press state straight to the stored Ticks component.
    /// </summary>
    public void TucksOpenActive()
    {
        ticks.TuckOpen(true);
    }

    public void TucksOpenStop()
    {
        ticks.TuckOpen(false);
    }

    public void TucksCloseActive()
    {
        ticks.TuckClose(true);
    }

    public void TucksCloseStop()
    {
        ticks.TuckClose(false);
    }

    public void Buffle()
    {
        isBuffle = true;
        // Only vehicle indices 0 to 2 are handled; any other index changes no parts but still
        // starts the coroutine.
        if (GameConstant.vehicleNo == 0)
        {
            excavatorpartsA[1].SetActive(true);
            excavatorpartsA[0].SetActive(false);
            excavatorpartsA[2].SetActive(false);

        }
        else if (GameConstant.vehicleNo == 1)
        {
            excavatorpartsB[1].SetActive(true);
            excavatorpartsB[0].SetActive(false);
            excavatorpartsB[2].SetActive(false);
        }
        else if (GameConstant.vehicleNo == 2)
        {
            excavatorpartsC[1].SetActive(true);
            excavatorpartsC[0].SetActive(false);
            excavatorpartsC[2].SetActive(false);
        }

        // Each call starts a new coroutine, so calling Buffle twice runs two rod loops at the same
        // time.
        StartCoroutine(BuffleAnim());
    }

    public void Bucket()
    {
        isBuffle = false;
        if (GameConstant.vehicleNo == 0)
        {
            excavatorpartsA[0].SetActive(true);
            excavatorpartsA[1].SetActive(false);
            excavatorpartsA[2].SetActive(false);
        }
        else if (GameConstant.vehicleNo == 1)
        {
            excavatorpartsB[0].SetActive(true);
            excavatorpartsB[1].SetActive(false);
            excavatorpartsB[2].SetActive(false);
        }
        else if (GameConstant.vehicleNo == 2)
        {
            excavatorpartsC[0].SetActive(true);
            excavatorpartsC[1].SetActive(false);
            excavatorpartsC[2].SetActive(false);
        }
    }

    public void Ticks()
    {
        isBuffle = false;
        if (GameConstant.vehicleNo == 0)
        {
            excavatorpartsA[2].SetActive(true);
            excavatorpartsA[1].SetActive(false);
            excavatorpartsA[0].SetActive(false);
        }
        else if (GameConstant.vehicleNo == 1)
        {
            excavatorpartsB[2].SetActive(true);
            excavatorpartsB[1].SetActive(false);
            excavatorpartsB[0].SetActive(false);
        }
        else if (GameConstant.vehicleNo == 2)
        {
            excavatorpartsC[2].SetActive(true);
            excavatorpartsC[1].SetActive(false);
            excavatorpartsC[0].SetActive(false);
        }

        // Searched for after element 2 is activated, because an inactive Ticks would not be found.
        // It returns the first active Ticks in the scene.
        ticks = FindObjectOfType<Ticks>();
    }

    /// <summary>
    /// One cycle opens the rod, releases it, closes it and releases it again, with a 0.05 s wait
    /// after each step, so it takes 0.2 s. The cycle then starts a fresh copy of itself, and
    /// because isBuffle is checked only at the start of each cycle, a cycle already under way
    /// finishes after Bucket or Ticks clears it.
    /// </summary>
    IEnumerator BuffleAnim()
    {
        if (isBuffle)
        {
            BackPistonRodeOpenActive();
            yield return new WaitForSeconds(0.05f);
            BackPistonRodeOpenStop();
            yield return new WaitForSeconds(0.05f);
            BackPistonRodeCloseActive();
            yield return new WaitForSeconds(0.05f);
            BackPistonRodeCloseStop();
            yield return new WaitForSeconds(0.05f);
            StartCoroutine(BuffleAnim());
        }
        else if (!isBuffle)
        {
            // Ends the coroutine after one frame without starting another cycle.
            yield return null;
        }
    }

    /// <summary>
    /// The front attachments are not separated by vehicle: the same three objects are switched
    /// whichever vehicle is active.
    /// </summary>
    public void FronMudBucket()
    {
        frontParts[0].SetActive(true);
        frontParts[1].SetActive(false);
        frontParts[2].SetActive(false);
    }

    public void FronLifter()
    {
        frontParts[2].SetActive(true);
        frontParts[1].SetActive(false);
        frontParts[0].SetActive(false);
    }

    public void FrontJack()
    {
        frontParts[1].SetActive(true);
        frontParts[0].SetActive(false);
        frontParts[2].SetActive(false);
    }

    public void ChangeRcc_Cam()
    {
        // Needs an RCC_Camera component on the rccCamera object.
        rccCamera.GetComponent<RCC_Camera>().ChangeCamera();
    }
}
