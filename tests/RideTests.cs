/*
 * Plays levels through the runner and checks the ride itself. This covers the intro that hands
 * over to play, the speed slider, hint popups that stop time until answered, camera triggers, and
 * finishing with the rewards it saves. It also covers the ways a ride fails. StartLevel loads a
 * level and waits out its 6 s intro, so most tests begin with play already running. Each failure
 * here reaches LevelFailed within a 3.2 s wait, or 6.2 s after a station stop. A finish leaves the
 * level after 4.2 s.
 */
using UnityEngine;
using Xunit;
using ZenFulcrum.Track;

public class RideTests : GameTest {
    /// <summary>
    /// Reads the main track's brake target, which the slider, stations and the park trigger all
    /// change.
    /// </summary>
    static float TargetSpeed => Get<Track>("TrackMain").brakes.targetSpeed;

    [Fact]
    public void LevelStart() {
        LevelSelection.selectedLevel = 3;
        CoasterSlection.currentCoaster = 2;
        // During the intro, cart 2 is shown and neither the HUD nor SmoothFollow runs. After 6.2
        // s, StartUpCamera hands over to SmoothFollow, the level's money is 2500 and the timer
        // reads 1:59.
        Assert.Contains("ad action 1 on the in-game page", Play("load Level3"));
        Assert.True(Shown("cartModel2"));
        Assert.False(Shown("cartModel1") || Shown("HUD") || Get<SmoothFollow>("Main Camera").enabled);
        Play("wait 6.2");
        Assert.True(Shown("HUD") && Shown("timer") && GameManager.gameIsActive && Get<SmoothFollow>("Main Camera").enabled);
        Assert.False(Get<StartUpCamera>("Main Camera").enabled);
        Assert.Equal(2500, GameManager.levelMoney);
        Assert.Equal("1:59", Text("timer"));
    }

    [Fact]
    public void LevelOneHoldsPlayBehindTheHandHint() {
        // Level 1 keeps play inactive behind the hand hint, with no timer, until the slider is
        // first moved.
        StartLevel(1);
        Assert.True(Shown("handAnimation"));
        Assert.False(GameManager.gameIsActive || Shown("timer"));
        Play("slide 0.5");
        Assert.False(Shown("handAnimation"));
        Assert.True(GameManager.gameIsActive);
    }

    [Fact]
    public void TheTimerRunsOutAndFailsTheLevel() {
        // Level 6 starts its timer at 2:59. After 180 s it reads 0:00, and the fail scene follows
        // within a further 3.2 s.
        StartLevel(6);
        var timer = Get<UnityEngine.UI.Text>("timer");
        Assert.Equal("2:59", timer.text);
        Play("wait 180");
        Assert.Equal("0:00", timer.text);
        Play("wait 3.2");
        Assert.Equal("LevelFailed", Scene);
    }

    [Fact]
    public void TheSliderSetsTheTargetSpeed() {
        StartLevel(2);
        // A slider value of 0.5 sets a target of 30, held both on the brakes and in cartMainSpeed.
        Play("slide 0.5");
        Assert.Equal(30, TargetSpeed);
        Assert.Equal(30, GameManager._instance.cartMainSpeed);
    }

    [Fact]
    public void HintsHoldTheRideUntilAnswered() {
        // Each hint trigger sets timeScale to 0 until it is answered. The brake hint is answered
        // by sliding. SwitchTrack only clears the switch hint after canSwitch is entered. The AI
        // popup is answered by sliding, which moves it to y = -1000.
        StartLevel(2);
        Play("enter brakeTrigger");
        Assert.Equal(0, Time.timeScale);
        Play("slide 0.2");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("handStopAnimation"));
        Play("enter breakTrigger", "send Control SwitchTrack");
        Assert.True(Shown("trackSwitchHandAnim"));
        Play("enter canSwitch", "send Control SwitchTrack");
        Assert.False(Shown("trackSwitchHandAnim"));
        Assert.True(Time.timeScale == 1 && GameManager.gameIsActive);
        Play("enter cannotSwitch");
        Assert.False(SpeedControl._instance.canSwitch);
        Play("enter AiBrakeTrigger");
        Assert.True(Shown("AiCart") && Time.timeScale == 0 && !GameManager.gameIsActive);
        Play("slide 0.1");
        Assert.Equal(-1000, GameObject.Find("aiHelpPopUp").transform.position.y);
        Assert.True(Time.timeScale == 1 && GameManager.gameIsActive);
    }

    [Fact]
    public void PauseOnlyDuringPlay() {
        LevelSelection.selectedLevel = 2;
        // PauseOnQuit does nothing during the intro. Once play is running, it toggles the pause
        // page and timeScale, while calling PauseGame twice still leaves the game paused.
        Play("load Level2", "send GameManager PauseOnQuit");
        Assert.True(Shown("HUD") && Time.timeScale == 1);
        Play("wait 6.2", "send GameManager PauseOnQuit");
        Assert.True(Shown("pausePage") && Time.timeScale == 0);
        Assert.False(Shown("HUD"));
        Play("send GameManager PauseOnQuit");
        Assert.True(Shown("HUD") && Time.timeScale == 1);
        Play("send GameManager PauseGame", "send GameManager PauseGame");
        Assert.True(Shown("pausePage") && Time.timeScale == 0);
    }

    [Fact]
    public void CameraTriggersPickViewsAndSwapCameras() {
        StartLevel(2);
        // cam2Trigger moves the main camera to view2 over 3 s. cam4Trigger switches to driverCam,
        // leaving Camera.main null, and cam5Trigger brings the main camera back.
        Play("enter cam2Trigger", "wait 3");
        Assert.Equal(GameObject.Find("view2").transform.position.x, Camera.main.transform.position.x, 1);
        Play("enter cam4Trigger");
        Assert.True(Get<Camera>("driverCam").enabled);
        Assert.Null(Camera.main);
        Play("enter cam5Trigger");
        Assert.NotNull(Camera.main);
    }

    [Fact]
    public void FinishALevel() {
        // Parking stops the brakes at 0. Finishing level 3 with 3 unlocked saves 100 + 2500 = 2600
        // coins and a total score of 2500, and raises both unlockLevels and selectedLevel to 4.
        PlayerPrefs.SetInt("unlockLevels", 3);
        PlayerPrefs.SetInt("totalMoney", 100);
        StartLevel(3);
        Play("slide 1", "enter parkTrigger");
        Assert.Equal(0, TargetSpeed);
        Play("wait 4.2");
        Assert.Equal("LevelComplete", Scene);
        Assert.Equal(2600, PlayerPrefs.GetInt("totalMoney"));
        Assert.Equal(2500, PlayerPrefs.GetInt("totalScore"));
        Assert.Equal(4, PlayerPrefs.GetInt("unlockLevels"));
        Assert.Equal(4, LevelSelection.selectedLevel);
    }

    [Fact]
    public void FinishingAgainKeepsUnlockedLevelsAndTheLastLevelPaysNothing() {
        // With 9 unlocked, finishing level 3 leaves the count at 9. Finishing level 15 goes to
        // Menu and adds no score, so the total stays at the 2500 from level 3.
        PlayerPrefs.SetInt("unlockLevels", 9);
        StartLevel(3);
        Play("enter parkTrigger", "wait 4.2");
        Assert.Equal(9, PlayerPrefs.GetInt("unlockLevels"));
        StartLevel(15);
        Play("enter parkTrigger", "wait 4.2");
        Assert.Equal("Menu", Scene);
        Assert.Equal(2500, PlayerPrefs.GetInt("totalScore"));
    }

    [Fact]
    public void StationStop() {
        StartLevel(2);
        var passenger = Get<Characters>("stationChar1");
        // Touching a seat before the station stop leaves the passenger outside. station1 then
        // stops the cart and parents the passenger to Cart1. seat1 starts them walking, and seat3
        // seats them with every constraint frozen. After 6.2 s, the stop markers are gone and play
        // resumes.
        passenger.gameObject.SendMessage("OnTriggerEnter", GameObject.Find("seat3").AddComponent<BoxCollider>());
        Assert.False(passenger.isEntered);
        Play("enter station1");
        Assert.Equal(0, TargetSpeed);
        Assert.Equal("Cart1", passenger.transform.parent.gameObject.name);
        Play("enter seat1");
        Assert.True(passenger.isWalking);
        Play("enter seat3");
        Assert.True(passenger.isEntered);
        Assert.Equal(RigidbodyConstraints.FreezeAll, passenger.GetComponent<Rigidbody>().constraints);
        Play("wait 6.2");
        Assert.False(Shown("station1") || Shown("stop1"));
        Assert.True(Shown("HUD") && GameManager.gameIsActive);
    }

    [Fact]
    public void AStationStopAfterACrossedTrackFails() {
        StartLevel(2);
        // Crossing the track first makes the following station stop end in LevelFailed.
        Play("enter trackCrossedTrigger", "wait 6.2");
        Assert.Equal("LevelFailed", Scene);
    }

    [Fact]
    public void HittingTheAiCartFails() {
        StartLevel(2);
        // Hitting AiCart disables Cart1's TrackCart and hides the HUD before the fail scene loads.
        Play("enter AiBrakeTrigger1", "hit AiCart");
        Assert.False(Get<TrackCart>("Cart1").enabled || Shown("HUD"));
        Play("wait 3.2");
        Assert.Equal("LevelFailed", Scene);
    }

    [Fact]
    public void ACartPhysicChangersLimitDecidesWhetherAStrainBreaksTheJoint() {
        StartLevel(2);
        // The joint survives a strain of 1000 until cartPhysicChanger is entered. After that, the
        // same strain removes it, plays crashSound and turns off the follow camera.
        Play("strain 1000");
        Assert.NotNull(Get<ConfigurableJoint>("Cart1"));
        Assert.Contains("play sound crashSound", Play("enter cartPhysicChanger", "strain 1000"));
        Assert.Null(Get<ConfigurableJoint>("Cart1"));
        Assert.False(Get<SmoothFollow>("Main Camera").enabled);
        Play("wait 3.2");
        Assert.Equal("LevelFailed", Scene);
    }

    [Fact]
    public void SpeedCheckFailsFromTenBelowTheMaximum() {
        StartLevel(2);
        // The limit lies between slider values 0.8333 and 0.8333333. Going over it ends play,
        // detaches rider1 from its parent and fires its die trigger.
        Play("slide 0.8333", "enter speedCheck");
        Assert.True(GameManager.gameIsActive);
        Play("slide 0.8333333", "enter speedCheck");
        Assert.False(GameManager.gameIsActive);
        Assert.Null(GameObject.Find("rider1").transform.parent);
        Assert.Contains("die", Get<Animator>("rider1").triggers);
        Play("wait 3.2");
        Assert.Equal("LevelFailed", Scene);
    }

    [Fact]
    public void ALevelFailedTriggerStopsTheCarts() {
        StartLevel(2);
        // levelFailedTrigger marks the level failed, disables Cart1's TrackCart and sets its mass
        // to 100.
        Play("enter levelFailedTrigger");
        Assert.True(GameManager._instance.isLevelFailed);
        Assert.False(Get<TrackCart>("Cart1").enabled);
        Assert.Equal(100, Get<Rigidbody>("Cart1").mass);
    }

    [Fact]
    public void RidersAnimateAndSoundsPlayAtTheirTriggers() {
        StartLevel(2);
        // Rider triggers follow the track: walking at the start, excited1 with upwardsSound, then
        // idle with idleSound once excited1 is cleared, and finally excited2 with one of idle2 or
        // idle3.
        var rider = Get<Animator>("rider1");
        Assert.Contains("walking", rider.triggers);
        Assert.Contains("play sound upwardsSound", Play("enter exitedAnimOnUpwards"));
        Assert.Contains("excited1", rider.triggers);
        Assert.Contains("play sound idleSound", Play("enter idleNonLoopTrigger"));
        Assert.DoesNotContain("excited1", rider.triggers);
        Assert.Contains("idle", rider.triggers);
        Assert.Contains("play sound downwardsSound", Play("enter exitedAnimDownUpwards", "enter idleLoopTrigger"));
        Assert.Contains("excited2", rider.triggers);
        Assert.True(rider.triggers.Contains("idle2") || rider.triggers.Contains("idle3"));
    }
}
