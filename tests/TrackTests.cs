/*
 * Reaches a track through the menu and the selection screen, then drives the car by pressing and
 * releasing named objects. The tests check the four wheel colliders, the sounds and animations,
 * and the scenery scripts. Car input takes effect only after isGameStarted is sent true, and
 * preferences, tilt and platform are set before the track is reached. Some tests call Program.Boot
 * partway through to run a second scenario from a fresh state.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TrackTests : GameTest
{
    /// <summary>
    /// Indices follow the Wheel0 to Wheel3 names: 2 and 3 are driven by default, and 0 and 1 are
    /// the ones fourwheeldrive adds.
    /// </summary>
    static WheelCollider[] Wheels()
    {
        return Enumerable.Range(0, 4).Select(i => Find("Wheel" + i).GetComponent<WheelCollider>()).ToArray();
    }

    [Fact]
    public void TouchesOnThePedalsDriveBrakeAndShiftOnceTheLevelStarts()
    {
        ToTrack(1);
        WheelCollider[] wheels = Wheels();
        // Before isGameStarted is true, pressing the gas leaves the motor torque at 0.
        Run("press Gas", "frames 2", "release Gas", "frames 2");
        Assert.Equal(0f, wheels[2].motorTorque);

        Run("send Car isGameStarted true", "press Gas", "frames 2");
        Assert.Equal(39f, wheels[2].motorTorque, 3);
        Assert.Equal(39f, wheels[3].motorTorque, 3);
        Assert.Equal(0f, wheels[0].motorTorque);

        // Braking puts 90 on all four wheels, clears the motor torque, sets the centre of mass z
        // to 0.5 and keeps the lights on until release.
        Run("release Gas", "frames 1", "press Break", "frames 2");
        Assert.All(wheels, w => Assert.Equal(90f, w.brakeTorque, 3));
        Assert.Equal(0f, wheels[2].motorTorque);
        Assert.Equal(0.5f, Find("Car").GetComponent<Rigidbody>().centerOfMass.z);
        Assert.True(Find("Lights").activeSelf);
        Run("release Break", "frames 1");
        Assert.False(Find("Lights").activeSelf);
        Assert.Equal(0f, wheels[0].brakeTorque);

        // Each Gearlevel tap flips the direction. The first plays GearDownAnimation and turns the
        // torque to -39; the second plays GearUpAnimation and restores +39.
        Run("press Gearlevel", "frames 1", "release Gearlevel", "frames 1", "press Gas", "frames 2");
        Assert.Equal("GearDownAnimation", Find("Gearlevel").animation.playing);
        Assert.Equal(-39f, wheels[2].motorTorque, 3);
        Run("release Gas", "frames 1", "press Gearlevel", "frames 1", "release Gearlevel", "frames 1", "press Gas", "frames 2");
        Assert.Equal("GearUpAnimation", Find("Gearlevel").animation.playing);
        Assert.Equal(39f, wheels[2].motorTorque, 3);

        // Sending isGameStarted false hides all four controls.
        Run("send Car isGameStarted false");
        foreach (string name in new[] { "Gas", "Break", "Gearlevel", "Gear_Base" })
            Assert.False(Find(name).activeSelf, name);
    }

    [Fact]
    public void InTheEditorTheMouseDrives()
    {
        Run("platform WindowsEditor");
        ToTrack(1);
        WheelCollider[] wheels = Wheels();
        Run("send Car isGameStarted true", "press Gas", "frames 3");
        Assert.Equal(39f, wheels[2].motorTorque, 3);
        // Let go off the pedals: the gas is off all the same.
        Run("release Gear_Base", "frames 1");
        Assert.Equal(0f, wheels[2].motorTorque);
        // Brake and gear answer mouse presses as they do touches.
        Run("press Break", "frames 1");
        Assert.Equal(90f, wheels[1].brakeTorque, 3);
        Run("release Break", "frames 1", "press Gearlevel", "frames 1");
        Assert.Equal("GearDownAnimation", Find("Gearlevel").animation.playing);
    }

    [Fact]
    public void TheSettingsChooseFourWheelDriveAndTiltSteering()
    {
        // With tilt 0.5 and steering 1, wheel 0 turns to 10 degrees and FrontDisk1 follows to the
        // same yaw. With fourwheeldrive 1, wheels 0 and 1 also get the 39 torque.
        Run("pref fourwheeldrive 1", "pref steering 1", "tilt 0.5");
        ToTrack(1);
        WheelCollider[] wheels = Wheels();
        Run("send Car isGameStarted true", "press Gas", "frames 2");
        Assert.Equal(39f, wheels[0].motorTorque, 3);
        Assert.Equal(39f, wheels[1].motorTorque, 3);
        Assert.Equal(10f, wheels[0].steerAngle, 3);
        Assert.Equal(10f, Find("FrontDisk1").transform.eulerAngles.y, 3);
        // The finger slides off the gas, then taps the brake: the front wheels stop driving too.
        Run("release Car", "frames 1", "press Break", "frames 1");
        Assert.Equal(0f, wheels[0].motorTorque);

        // With steering back at 0, a steer value set by hand reaches the wheels unchanged: 15 in,
        // 15 on wheel 1.
        Find("Car").GetComponent<CarController>().steer = 15;
        Run("pref steering 0", "frames 1");
        Assert.Equal(15f, wheels[1].steerAngle);
    }

    [Fact]
    public void TheIdleSoundStartsLateAndItsPitchFollowsTheGas()
    {
        ToTrack(1);
        AudioSource idle = Find("Car").GetComponent<AudioSource>();
        // The sound is still silent 99 frames after the start and is playing once the 100th frame
        // and 60 gas frames have run.
        Run("send Car isGameStarted true", "frames 99");
        Assert.False(idle.isPlaying);
        Run("frames 1", "press Gas", "frames 60");
        Assert.True(idle.isPlaying);
        Assert.InRange(idle.pitch, 1.40f, 1.42f);
        // Five frames after the gas is released, the pitch has fallen from about 1.41 to about
        // 1.33, so it eases down rather than snapping back.
        Run("release Gas", "frames 5");
        Assert.InRange(idle.pitch, 1.32f, 1.34f);
        Run("send Car stopAllSounds");
        Assert.False(idle.isPlaying);
    }

    [Fact]
    public void PauseLocksTheWheelsAndGameOverStopsTheInput()
    {
        ToTrack(1);
        WheelCollider[] wheels = Wheels();
        // Pause sets every wheel's brake to 900 and cuts the motor, even with the gas held.
        Run("send Car isGameStarted true", "press Gas", "frames 2", "send Car Pause true", "frames 2");
        Assert.All(wheels, w => Assert.Equal(900f, w.brakeTorque, 3));
        Assert.Equal(0f, wheels[3].motorTorque);

        Run("send Car Pause false", "release Gas", "frames 1", "press Gas", "frames 2");
        Assert.Equal(39f, wheels[3].motorTorque, 3);
        // After a game over with a crash the input is frozen: releasing the gas keeps 39 on wheel
        // 3, and pressing the brake leaves its torque at 0.
        Run("send Car SetGameOverWithCrash true", "release Gas", "frames 1", "press Break", "frames 2");
        Assert.Equal(0f, wheels[0].brakeTorque);
        Assert.Equal(39f, wheels[3].motorTorque, 3);
    }

    [Fact]
    public void NextLevelShowsTheLoadingPanelAndGrowsItsBar()
    {
        ToTrack(1);
        Assert.False(Find("LoadingNextLevel").activeSelf);
        // The flag is set by hand. One frame later the panel shows and the flag is cleared, so it
        // fires only once.
        GameManager.Instance.nextlevel = true;
        Run("frames 1");
        Assert.True(Find("LoadingNextLevel").activeSelf);
        Assert.False(GameManager.Instance.nextlevel);
        tk2dSlicedSprite bar = Find("LoadingUppers").GetComponent<tk2dSlicedSprite>();
        Run("frames 3");
        Assert.Equal(1f, bar.dimensions.x);
        // From width 1, the bar reaches 220 within 240 more frames, as the selection bar does.
        Run("frames 240");
        Assert.Equal(220f, bar.dimensions.x);
    }

    [Fact]
    public void OnLevelOneTheBankPinZoomsInAndOutAndElsewhereNoPinMoves()
    {
        ToTrack(1);
        Transform bankPin = Find("BankPin").transform;
        // At frame 25 the pin is scaled 40 in x and 1 in y. Its z is 1 at frame 50 and back to 40
        // at frame 75, all driven by a single iTween.
        Run("frames 25");
        Assert.Equal(40f, bankPin.localScale.x, 3);
        Assert.Equal(1f, bankPin.localScale.y, 3);
        Run("frames 25");
        Assert.Equal(1f, bankPin.localScale.z, 3);
        Run("frames 25");
        Assert.Equal(40f, bankPin.localScale.z, 3);
        Assert.Single(bankPin.gameObject.GetComponents<iTween>());

        Program.Boot();
        // Storing trackcounter 2 makes track 2 reachable. There the pin gets no iTween and keeps a
        // scale of 1.
        Run("pref trackcounter 2");
        ToTrack(2);
        Run("frames 25");
        Assert.Empty(Find("BankPin").GetComponents<iTween>());
        Assert.Equal(1f, Find("BankPin").transform.localScale.x);
    }

    [Fact]
    public void AHurdleGoesOnceItHasExactlyTwoChildren()
    {
        ToTrack(1);
        Transform hurdle = Find("Hurdle").transform;
        // With three children attached the hurdle stays; once one of them is destroyed, it is gone
        // from the scene a frame later.
        GameObject[] parts = Enumerable.Range(0, 3).Select(i => new GameObject("Part" + i)).ToArray();
        foreach (GameObject part in parts)
            part.transform.parent = hurdle;
        Run("frames 1");
        Assert.NotNull(Find("Hurdle"));
        Object.Destroy(parts[2]);
        Run("frames 1");
        Assert.Null(Find("Hurdle"));
    }

    [Fact]
    public void TheWalkerWalksThereTurnsAndWalksBack()
    {
        ToTrack(1);
        Transform walker = Find("Walker").transform;
        // The walker covers 5 units per 100 frames. It is at x = 5 after 100 frames and at x = 10,
        // turned to yaw 180, after 200; after 400 it is back at x = 0, facing 0.
        Run("frames 100");
        Assert.Equal(5f, walker.position.x, 2);
        Run("frames 100");
        Assert.Equal(10f, walker.position.x, 2);
        Assert.Equal(180f, walker.eulerAngles.y);
        Run("frames 200");
        Assert.Equal(0f, walker.position.x, 2);
        Assert.Equal(0f, walker.eulerAngles.y);
    }

    [Fact]
    public void TheBillboardShowsItsNewTexture()
    {
        ToTrack(1);
        ChangeTexture billboard = Find("Billboard").GetComponent<ChangeTexture>();
        // Same checks reference identity: the material holds the very texNew instance.
        Assert.Same(billboard.texNew, billboard.GetComponent<Renderer>().material.mainTexture);
    }

    [Fact]
    public void TheTrackPlaysAdSequenceZero()
    {
        Run("frames 1");
        // Sent is cleared after the menu's own ShowSequence 0, and the selection screen sends
        // ShowSequence 1, so the 0 found here is sent from the track.
        Sent.Clear();
        ToTrack(1);
        Assert.Contains("ShowSequence 0", Sent);
    }
}
