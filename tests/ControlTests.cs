/*
 * Drives the excavator controls the way the on-screen buttons reach them. Each test starts a level
 * with Play, advances time with Engine.Run and calls a GameManager press method, usually followed
 * later by its matching Stop method. It then reads the transforms that moved. A held button acts
 * only between the press and its Stop, so each checked angle depends on how long Engine.Run lets
 * it act. Because localEulerAngles wraps into 0 to 360, a joint turned the negative way reads in a
 * high range such as 330 to 350, not below zero.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The excavator's controls, through GameManager as the buttons reach it.</summary>
public class ControlTests : GameTest
{
    [Fact]
    public void GasDrivesForwardReverseBackAndSteeringTurnsOnlyWhileMoving()
    {
        Play(2);
        Engine.Run(0.1f);
        GameManager gm = GameManager.gm;
        Transform red = Find("RedExcavator").transform;
        Assert.Same(red.gameObject, gm.currentController.gameObject);
        float z = red.position.z;
        // Turning before any gas leaves the heading at 0, which shows that steering acts only
        // while the vehicle moves. The turn stays held through the gas, so the heading lands
        // between 20 and 40 degrees.
        gm.RighTurn();
        Engine.Run(1);
        Assert.Equal(0, red.localEulerAngles.y);
        gm.Gas();
        Engine.Run(1);
        gm.GasStop();
        Assert.True(red.localEulerAngles.y > 20 && red.localEulerAngles.y < 40);
        // One second of gas must carry the vehicle more than 3 units along z.
        Assert.True(red.position.z > z + 3);
        // The right turn is released first, so the reverse run checks straight backward travel of
        // more than 3 units below the forward end position.
        gm.RighTurnStop();
        Vector3 moved = red.position;
        gm.Reverse();
        Engine.Run(1);
        gm.ReverseStop();
        Assert.True(red.position.z < moved.z - 3);
    }

    [Fact]
    public void DrivingButtonsDoNothingWithoutAController()
    {
        // Level 1 after 16 seconds has no controller, so Gas must neither create one nor move the
        // transport truck along z.
        Play(1);
        Engine.Run(16);
        Vector3 truck = Find("TransportTruck").transform.position;
        GameManager.gm.Gas();
        Engine.Run(1);
        Assert.Null(GameManager.gm.currentController);
        Assert.Equal(truck.z, Find("TransportTruck").transform.position.z);
    }

    [Fact]
    public void RearArmButtonTurnsItsJointWhileHeld()
    {
        Play(3);
        Engine.Run(0.1f);
        // Half a second of left move turns the Arrow joint 10 to 30 degrees the negative way, read
        // as 330 to 350. The next half second after Stop must leave the angle exactly unchanged.
        GameManager.gm.BackArrowLeftMoveActive();
        Engine.Run(0.5f);
        GameManager.gm.BackArrowLeftMoveStop();
        float arrow = Find("Arrow").transform.localEulerAngles.y;
        Assert.InRange(arrow, 330, 350);
        Engine.Run(0.5f);
        Assert.Equal(arrow, Find("Arrow").transform.localEulerAngles.y);
        // BackPistonOpenActive gets no Stop call here; only its angle after half a second is
        // checked.
        GameManager.gm.BackPistonOpenActive();
        Engine.Run(0.5f);
        Assert.InRange(Find("Piston").transform.localEulerAngles.x, 10, 30);
    }

    [Fact]
    public void JoystickPastTheDeadZoneMovesElbowAndBucket()
    {
        Play(3);
        Engine.Run(0.1f);
        Transform elbow = Find("Elbow").transform, bucket = Find("Bucket").transform;
        // At 0.3 on both axes the joystick is inside the dead zone, so neither joint moves. At 0.6
        // the elbow reaches 10 to 30 and the bucket, driven by the negative vertical axis, reaches
        // 330 to 350. Flipping horizontal to -0.6 brings the elbow back to 0 to 1 within half a
        // second.
        CnControls.CnInputManager.SetAxis("ExcavatorHorizontal", 0.3f);
        CnControls.CnInputManager.SetAxis("ExcavatorVerticle", -0.3f);
        Engine.Run(0.5f);
        Assert.Equal(0, elbow.localEulerAngles.x);
        Assert.Equal(0, bucket.localEulerAngles.x);
        CnControls.CnInputManager.SetAxis("ExcavatorHorizontal", 0.6f);
        CnControls.CnInputManager.SetAxis("ExcavatorVerticle", -0.6f);
        Engine.Run(0.5f);
        Assert.InRange(elbow.localEulerAngles.x, 10, 30);
        Assert.InRange(bucket.localEulerAngles.x, 330, 350);
        CnControls.CnInputManager.SetAxis("ExcavatorHorizontal", -0.6f);
        Engine.Run(0.5f);
        Assert.InRange(elbow.localEulerAngles.x, 0, 1);
    }

    [Fact]
    public void FrontBucketTurnsUpAndDownAndFrontToolChoiceShowsItsDotAndSlider()
    {
        Play(3);
        Engine.Run(0.1f);
        Transform front = Find("FrontBucket").transform;
        // Down for half a second gives 10 to 30. Up for a whole second passes back through zero
        // and ends at 330 to 350, so up turns at about the same rate the other way.
        GameManager.gm.FrontBucketDownActive();
        Engine.Run(0.5f);
        GameManager.gm.FrontBucketDownStop();
        Assert.InRange(front.localEulerAngles.x, 10, 30);
        GameManager.gm.FrontBucketUpActive();
        Engine.Run(1);
        GameManager.gm.FrontBucketUpStop();
        Assert.InRange(front.localEulerAngles.x, 330, 350);

        UIHnadler ui = Get<UIHnadler>("UIHandler");
        // For each front tool choice, UIHnadler and GameManager are both called, as the buttons
        // do. Jack shows PawSlider, Lifter shows FrontSlider, and MudBucket brings back dot 0.
        ui.JackActive();
        GameManager.gm.FrontJack();
        Assert.True(Active("FrontToolDot1") && !Active("FrontToolDot0") && Active("PawSlider") && !Active("FrontSlider"));
        Assert.True(Active("Jack") && !Active("MudBucket"));
        ui.LifterActive();
        GameManager.gm.FronLifter();
        Assert.True(Active("FrontToolDot2") && Active("FrontSlider") && !Active("PawSlider") && Active("Lifter"));
        ui.MudBucketActive();
        GameManager.gm.FronMudBucket();
        Assert.True(Active("FrontToolDot0") && Active("MudBucket") && !Active("Lifter"));
    }

    [Fact]
    public void HammerShakesTheRodUntilBucketAndGrabOpensAndCloses()
    {
        Play(3);
        Engine.Run(0.1f);
        UIHnadler ui = Get<UIHnadler>("UIHandler");
        Transform rod = Find("PistonRode").transform;
        ui.HammerActive();
        Assert.True(Active("Hammer") && !Active("Rear Bucket") && Active("BackToolDot0"));
        // Samples the rod angle 25 times at 0.02 seconds, half a second in all. Both a shaken
        // angle between 1 and 5 and a rest angle near 0 must be seen; the rest angle may also read
        // just under 360 because of wrapping.
        float[] seen = Enumerable.Range(0, 25).Select(_ => { Engine.Run(0.02f); return rod.localEulerAngles.x; }).ToArray();
        Assert.Contains(seen, a => a > 1 && a < 5);
        Assert.Contains(seen, a => a < 0.1f || a > 359.9f);
        // Switching to the bucket clears isBuffle. Two rod readings half a second apart must then
        // be equal, which shows the shaking has stopped.
        ui.BucketActive();
        Assert.False(GameManager.gm.isBuffle);
        Assert.True(Active("Rear Bucket") && !Active("Hammer"));
        Engine.Run(0.5f);
        float still = rod.localEulerAngles.x;
        Engine.Run(0.5f);
        Assert.Equal(still, rod.localEulerAngles.x);

        ui.GrapActive();
        Assert.True(Active("Grab") && Active("BackToolDot2"));
        // Opening turns the left jaw to 330 to 350 and the right jaw to 10 to 30, mirrored.
        // Closing for the same half second returns the right jaw to 0 to 1.
        GameManager.gm.TucksOpenActive();
        Engine.Run(0.5f);
        GameManager.gm.TucksOpenStop();
        Assert.InRange(Find("LeftJaw").transform.localEulerAngles.y, 330, 350);
        Assert.InRange(Find("RightJaw").transform.localEulerAngles.y, 10, 30);
        GameManager.gm.TucksCloseActive();
        Engine.Run(0.5f);
        GameManager.gm.TucksCloseStop();
        Assert.InRange(Find("RightJaw").transform.localEulerAngles.y, 0, 1);
    }
}
