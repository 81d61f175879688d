/*
 * Drives each level's objectives through Trigger, which sends an Enter, Stay or Exit message to
 * one named object naming another, as its collider would. After the triggers, the tests advance
 * time and read bars, counters and result dialogs. Fill values in these checks run from 0 to 1,
 * and several levels complete only a few seconds after their bar is full. Tests that loop twice
 * play the same level again within one test, so counts kept across the reload must start over.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The objectives placed in the levels, through the trigger messages.</summary>
public class ObjectiveTests : GameTest
{
    [Fact]
    public void ParkingFillsOnlyWhileTheVehicleStaysAndAFullBarParks()
    {
        Play(2);
        // Enter shows the filler. After 50 Stay messages, an Exit resets it to 0 and hides it, so
        // the vehicle must stay without leaving. From empty, 112 Stay messages bring it to exactly
        // 1, and the 113th completes the level.
        Trigger("Enter", "L2Parking", "RedExcavator");
        Assert.True(Active("ParkingFiller"));
        for (int i = 0; i < 50; i++) Trigger("Stay", "L2Parking", "RedExcavator");
        Trigger("Exit", "L2Parking", "RedExcavator");
        Assert.True(Fill("ParkingFiller") == 0 && !Active("ParkingFiller"));
        for (int i = 0; i < 112; i++) Trigger("Stay", "L2Parking", "RedExcavator");
        Assert.True(Fill("ParkingFiller") == 1 && !Active("LevelComplete"));
        Trigger("Stay", "L2Parking", "RedExcavator");
        Assert.True(Active("LevelComplete"));
    }

    [Fact]
    public void EightPiecesOfBeachWasteCompleteTheLevelAlsoWhenItIsPlayedAgain()
    {
        for (int round = 0; round < 2; round++)
        {
            Play(6);
            // The total is its own text, " / 8", beside the count. Eight waste pieces make the
            // count 8, play the tractor audio and complete the level after about 3 seconds.
            Assert.Equal(" / 8", Get<Text>("WasteTotal").text);
            for (int i = 0; i < 8; i++) Trigger("Enter", "Tractor", "L6Waste" + i);
            Assert.True(Get<Text>("WasteCount").text == "8" && Get<AudioSource>("Tractor").isPlaying);
            Engine.Run(3.1f);
            Assert.True(Active("LevelComplete"));
        }
    }

    [Fact]
    public void FiveSandPatchesCompleteTheLevelAlsoWhenItIsPlayedAgain()
    {
        for (int round = 0; round < 2; round++)
        {
            // Level 4's sand task begins only after parking hands over to the sand pickup. Five
            // patches make the count 5 and show the fifth bucket sand.
            Play(4).VehicleParked(false);
            Engine.Run(0.02f);
            Assert.Equal(" / 5", Get<Text>("SandTotal").text);
            for (int i = 0; i < 5; i++) Trigger("Enter", "SandPickUp", "L4Patch" + i);
            Assert.True(Get<Text>("SandCount").text == "5" && Active("BucketSand5"));
            Engine.Run(3.1f);
            Assert.True(Active("LevelComplete"));
        }
    }

    [Fact]
    public void CuttingBothTreesCompletesTheLevelAlsoWhenItIsPlayedAgain()
    {
        for (int round = 0; round < 2; round++)
        {
            Play(3);
            // Each tree starts a cut scene that hides the excavator. By 7.6 seconds the first tree
            // is down and the second is offered. The second cut scene ends in completion within
            // 9.6 seconds.
            Trigger("Enter", "L3Tree1", "GreyExcavator");
            Assert.True(Active("L3Tree1CutScene") && !Active("GreyExcavator"));
            Engine.Run(7.6f);
            Assert.True(Active("GreyExcavator") && Active("L3Tree2") && !Active("L3Tree1Standing") && !Active("LevelComplete"));
            Trigger("Enter", "L3Tree2", "GreyExcavator");
            Engine.Run(9.6f);
            Assert.True(Active("LevelComplete"));
        }
    }

    [Fact]
    public void ThreeDumpsFillTheTruckAndTheThirdMudslideCompletesTheLevel()
    {
        Play(4);
        // Bucket at 40 degrees and elbow at 70 make the scoop pose. A Stay in the sand pile then
        // fills the hand, hides the joystick and enables the truck dump. After 5 seconds the
        // joystick is back and inTrigger is clear again.
        Find("Bucket").transform.localEulerAngles = new Vector3(40, 0, 0);
        Find("Elbow").transform.localEulerAngles = new Vector3(70, 0, 0);
        Trigger("Stay", "L4SandPile", "RedExcavator");
        Assert.True(Active("SandInHand") && !Active("Joystick") && GameManager.gm.inTrigger && Get<Hand_Over_Dump_Truck>("L4TruckDump").enabled);
        Engine.Run(5.1f);
        Assert.True(Active("Joystick") && !GameManager.gm.inTrigger);
        // Each load raises the elbow, scoops and dumps into the truck, adding one truck sand
        // piece. After three loads the task bar is full, tipper sand replaces the pieces, and
        // completion follows about 5 seconds later.
        for (int load = 0; load < 3; load++)
        {
            Find("Elbow").transform.localEulerAngles = new Vector3(70, 0, 0);
            Trigger("Stay", "L4SandPile", "RedExcavator");
            Trigger("Stay", "L4TruckDump", "Cube");
            Assert.True(Active("L4MudFall"));
            Engine.Run(1.1f);
            Assert.True(Active("L4TruckSand" + load) && !Active("SandInHand"));
            Engine.Run(1);
        }
        Assert.Equal(1, Fill("TaskFiller"));
        Engine.Run(0.5f);
        Assert.True(Active("L4TipperSand") && !Active("L4TruckSand0") && Get<Animation>("L4CutSceneCamera").IsPlaying("LevelCompleteAnim"));
        Engine.Run(4.5f);
        Assert.True(Active("LevelComplete"));
    }

    [Fact]
    public void TheHammerBreaksTheRoadPieceByPieceUntilTheBarIsFull()
    {
        Play(5);
        // Buffle selects the hammer before the hit. One hit frees piece 0 and sets the bar to
        // 0.08. Piece 0 is gone after about 2 seconds, the bar reaches 1 by about 26 seconds
        // without more hits, and completion follows about 5 seconds after that.
        GameManager.gm.Buffle();
        Trigger("Enter", "L5Road", "Hammer");
        Assert.False(Get<Rigidbody>("L5RoadPiece0").isKinematic);
        Assert.Equal(0.08, Fill("TaskFiller"), 3);
        Engine.Run(2.02f);
        Assert.False(Active("L5RoadPiece0"));
        Engine.Run(24);
        Assert.True(Fill("TaskFiller") == 1 && !Active("LevelComplete"));
        Engine.Run(5.1f);
        Assert.True(Active("LevelComplete"));
    }

    [Fact]
    public void ASecondHammerHitWhilePiecesFallAddsNothing()
    {
        Play(5);
        GameManager.gm.Buffle();
        Trigger("Enter", "L5Road", "Hammer");
        // The second hit comes 2.5 seconds in, while the first hit's pieces are still in play. The
        // bar must read 0.16 to three decimals, and the run to completion must print no error
        // line.
        Engine.Run(2.5f);
        Trigger("Exit", "L5Road", "Hammer");
        Trigger("Enter", "L5Road", "Hammer");
        Assert.Equal(0.16, Fill("TaskFiller"), 3);
        Engine.Run(40);
        Assert.True(Active("LevelComplete"));
        Assert.DoesNotContain("error:", Printed);
    }

    [Fact]
    public void StonesCompleteTheLevelOnlyOnceTheBarIsFull()
    {
        Play(5);
        // 13 stones leaving the area are not enough. The 14th fills the bar, and the level
        // completes about 2 seconds later.
        for (int i = 0; i < 13; i++) Trigger("Exit", "L5StoneArea", "L5Stone" + i);
        Engine.Run(2.1f);
        Assert.False(Active("LevelComplete"));
        Trigger("Exit", "L5StoneArea", "L5Stone13");
        Engine.Run(2.1f);
        Assert.True(Active("LevelComplete"));
    }

    [Fact]
    public void TheBuildingCollapsesAndHouseWallsFallUntilAFullBarCompletes()
    {
        Play(5);
        // The building collapse starts on load: its rigid bodies are not kinematic, the dust shows
        // and its sound plays. Ten walls plus a repeated hit on wall 0 do not complete the level.
        // Wall 0's bricks fall, its sound plays and its camera shows for about 4 seconds. The
        // eleventh wall, wall 10, completes the level.
        Assert.False(Get<Rigidbody>("L5Floor0").isKinematic || Get<Rigidbody>("L5Building").isKinematic);
        Assert.True(Active("L5Dust") && Get<AudioSource>("L5BuildingSound").isPlaying);
        for (int i = 0; i < 10; i++) Trigger("Enter", "L5Wall" + i, "GreyExcavator");
        Trigger("Enter", "L5Wall0", "GreyExcavator");
        Assert.False(Get<Rigidbody>("L5Wall0Brick0").isKinematic);
        Assert.True(Get<AudioSource>("L5WallSound0").isPlaying && Active("L5WallCamera0"));
        Engine.Run(4.1f);
        Assert.False(Active("L5WallCamera0") || Active("LevelComplete"));
        Trigger("Enter", "L5Wall10", "GreyExcavator");
        Engine.Run(4.1f);
        Assert.True(Active("LevelComplete"));
    }

    [Fact]
    public void TheLifterCarriesTheBoxToItsParking()
    {
        Play(3);
        // The lifter is chosen first. The box entering the parking zone disables the parking
        // collider. The mini camera shows only while the rod is in the box zone, and being there
        // marks the box as picked. A touch on parking before entering the zone again does not
        // complete; after a second zone entry it does.
        GameManager.gm.FronLifter();
        Trigger("Enter", "L3ParkingZone", "L3Box");
        Assert.False(Get<BoxCollider>("L3BoxParking").enabled);
        Trigger("Enter", "L3BoxZone", "Rod");
        Assert.True(Active("L3MiniCam") && Gameplay_Script_Handler.gsh.isBoxPicked);
        Trigger("Exit", "L3BoxZone", "Rod");
        Assert.False(Active("L3MiniCam"));
        Trigger("Enter", "L3Box", "L3BoxParking");
        Assert.False(Active("LevelComplete"));
        Trigger("Enter", "L3ParkingZone", "L3Box");
        Trigger("Enter", "L3Box", "L3BoxParking");
        Assert.True(Active("LevelComplete"));
    }

    [Fact]
    public void DroppingTheBoxOnTheBaseFailsOnlyOnceItIsPicked()
    {
        Play(3);
        // The box touching the base before pickup does nothing. Once the box is picked, the same
        // touch fails the level about 2 seconds later.
        Trigger("Enter", "L3Box", "L3Base");
        Engine.Run(2.1f);
        Assert.False(Active("LevelFailed"));
        GameManager.gm.FronLifter();
        Trigger("Enter", "L3BoxZone", "Rod");
        Trigger("Enter", "L3Box", "L3Base");
        Engine.Run(2.1f);
        Assert.True(Active("LevelFailed"));
    }

    [Fact]
    public void WaterFailsTheTruckAfterItsSplash()
    {
        Play(1);
        Engine.Run(15.1f);
        // Water shows a splash for about 3 seconds and then fails the level.
        Trigger("Enter", "L1Water", "TransportTruck");
        Assert.True(Active("WaterSplash"));
        Engine.Run(3.1f);
        Assert.True(!Active("WaterSplash") && Active("LevelFailed"));
    }

    [Fact]
    public void SoftSandFailsOnlyTheTransportTruck()
    {
        Play(1);
        Engine.Run(15.1f);
        // Soft sand goes by GameConstant.vehicleNo, not by the colliding object: with 0 nothing
        // fails, and with 3 the level fails.
        GameConstant.vehicleNo = 0;
        Trigger("Enter", "L1SoftSand", "TransportTruck");
        Engine.Run(3.1f);
        Assert.False(Active("LevelFailed"));
        GameConstant.vehicleNo = 3;
        Trigger("Enter", "L1SoftSand", "TransportTruck");
        Engine.Run(3.1f);
        Assert.True(Active("LevelFailed"));
    }

    [Fact]
    public void HittingAPassengerFailsTheLevel()
    {
        Play(2);
        GameObject passenger = Find("L2Passenger");
        // The passenger plays death at once. After about 2.6 seconds the level has failed, and the
        // destroyed passenger compares equal to null, as Unity objects do once destroyed.
        Trigger("Enter", "L2Passenger", "RedExcavator");
        Assert.True(passenger.GetComponent<Animation>().IsPlaying("death"));
        Engine.Run(2.6f);
        Assert.True(Active("LevelFailed") && passenger == null);
    }

    [Fact]
    public void TheSandCutSceneTimesItsDustAndSandAndTheWaterScrolls()
    {
        Play(1);
        // The dust is on by 6 seconds, the sand in the truck by 7, and both are off by 11. The
        // water's texture offset changes over the second between the two readings.
        Material water = Get<Renderer>("L1Water").material;
        Engine.Run(6.02f);
        Assert.True(Active("L1Dust") && !Active("L1SandInTruck"));
        float offset = water.GetTextureOffset("_MainTex").x;
        Engine.Run(1);
        Assert.True(Active("L1SandInTruck") && water.GetTextureOffset("_MainTex").x != offset);
        Engine.Run(4);
        Assert.False(Active("L1Dust") || Active("L1SandInTruck"));
    }
}
