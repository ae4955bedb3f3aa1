/*
 * Each fact loads a scene, sometimes more than once, to reach one branch from a fresh state, and
 * then checks that an action either goes one way or is refused. Load resets the audio and
 * information flags and the random seed, so every reload starts the same way.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the jobs rest on: the branches and refusals of doors, books, toilet, elevator, clown,
/// ads, sound and screen shape.
/// </summary>
public class RuleTests : Play
{
    [Fact]
    public void VerticalDoorSwingsAwayFromEachSide()
    {
        Load("Main");
        // From the starting side, a tap opens the door only to a yaw between 10 and 20; walking
        // into it for 0.2 seconds pushes it fully Open at 90, and tapping an open door leaves it
        // Open.
        Run("wait 0.2", "face DoorVertical", "tap", "wait 2");
        Assert.InRange(Yaw("DoorVerticalHinge"), 10f, 20f);
        Run("hold Vertical 1", "wait 0.2", "hold Vertical 0", "wait 3");
        Assert.Equal(Interact.State.Open, Door("DoorVertical").state);
        Assert.Equal(90f, Yaw("DoorVerticalHinge"), 0);
        Run("face DoorVertical", "tap");
        Assert.Equal(Interact.State.Open, Door("DoorVertical").state);

        Load("Main");
        // Walking for 2.2 seconds first puts the player on the other side, so the same tap gives
        // 340 to 350, that is -10 to -20, and the full swing ends at 270.
        Run("wait 0.2", "face DoorVertical", "hold Vertical 1", "wait 2.2", "hold Vertical 0", "face DoorVertical", "tap", "wait 2");
        Assert.Equal(Interact.State.Ajar, Door("DoorVertical").state);
        Assert.InRange(Yaw("DoorVerticalHinge"), 340f, 350f);
        Run("tap", "wait 4");
        Assert.Equal(270f, Yaw("DoorVerticalHinge"), 0);
    }

    [Fact]
    public void DoorsWaitForOthersOpenOrClosed()
    {
        Load("Main");
        Run("wait 0.2", "face Wardrobe", "tap");
        Assert.True(Printed("sound Locked at WardrobeHinge"));
        Assert.Equal(Interact.State.Closed, Door("Wardrobe").state);
        // While Drawer has been tapped once, Safe stays Closed and plays nothing at its hinge;
        // after a second Drawer tap it opens.
        Run("face Drawer", "tap", "face Safe", "tap");
        Assert.False(Printed("at SafeHinge"));
        Assert.Equal(Interact.State.Closed, Door("Safe").state);
        Run("face Drawer", "tap", "face Safe", "tap");
        Assert.Equal(Interact.State.Open, Door("Safe").state);
    }

    [Fact]
    public void KeysUnlockAndEverySecondUnlockShowsAnAd()
    {
        Load("Main", config: Config("config_adDisplay=true\n"));
        Assert.True(Awaited("adDisplay:True"));
        Run("wait 0.2", "face LockedDoor", "tap");
        Assert.True(Printed("sound Locked at LockedDoorHinge"));
        // With both keys held, the tap on LockedDoor unlocks it without an ad and leaves it
        // Closed, and one more tap opens it.
        Run("face KeyDoor", "tap", "tap", "face KeyPadlock", "tap", "tap", "face LockedDoor", "tap");
        Assert.True(Printed("sound Unlock at LockedDoorHinge") && !Printed("ad interstitial"));
        Assert.Equal(Interact.State.Closed, Door("LockedDoor").state);
        Run("tap");
        Assert.Equal(Interact.State.Open, Door("LockedDoor").state);
        // The padlock is the second unlock, and only this one shows the interstitial.
        Run("face Padlock", "tap");
        Assert.True(Printed("ad interstitial"));
    }

    [Fact]
    public void BookPagesStopAtBothEnds()
    {
        Load("Main");
        // A right swipe on the first page turns nothing; of three left swipes only two turn,
        // ending with Page1 at 170, and three right swipes back also give only two.
        Run("wait 0.2", "face Book", "tap", "swipe right");
        Assert.False(Printed("PageTurn"));
        Run("swipe left", "swipe left", "swipe left", "wait 2");
        Assert.Equal(2, Count("sound PageTurn"));
        Assert.Equal(170f, Find("Book/Book/Page1").transform.localEulerAngles.z, 1);
        Run("swipe right", "swipe right", "swipe right", "wait 2");
        Assert.Equal(2, Count("sound PageTurn"));
        Assert.Equal(0f, Find("Book/Book/Page0").transform.localEulerAngles.z, 1);
    }

    [Fact]
    public void ToiletRefusesWhileRefilling()
    {
        Load("Main");
        // A second flush one second after the first gets NoWater; after five more seconds the next
        // tap flushes again.
        Run("wait 0.2", "face FlushButton", "tap", "wait 1", "tap");
        Assert.True(Printed("sound Flush at FlushButton") && Printed("sound NoWater at FlushButton"));
        Run("wait 5", "tap");
        Assert.True(Printed("sound Flush at FlushButton") && !Printed("NoWater"));
    }

    [Fact]
    public void ElevatorDoorsCloseIdleAndOpenOnCall()
    {
        Load("Main");
        Run("wait 9");
        Assert.False(Get<Elevator>("Elevator").isOpen);
        // After nine idle seconds the doors are shut, and the extra call tap after the ride
        // reopens them with the car still at y 0.
        Run("face Elevator/Floors/0/CallPanel/CallButton", "tap", "tap", "wait 4", "face Elevator/Floors/0/CallPanel/CallButton", "tap", "wait 0.5");
        Assert.True(Printed("sound ElevatorOpen at Doors") && Get<Elevator>("Elevator").isOpen);
        Assert.Equal(0f, Find("Elevator/Model").transform.position.y, 2);
    }

    [Fact]
    public void ClownFollowsTheHouseEvents()
    {
        Load("Main");
        // Each Load below resets the house, so each clown event is checked on its own.
        Run("wait 0.2", "face BathroomBlind", "tap", "wait 1");
        Assert.True(Printed("Clown animation Climb") && Find("LadderBathroom").activeSelf);
        // Tapping StudyDoor moves the clown to (-10, 4, -8) and hides the bathroom ladder; the
        // window tap then knocks the ladder down and Death sounds.
        Run("face StudyDoor", "tap", "wait 0.1");
        Assert.True(Near(new Vector3(-10f, 4f, -8f), Find("Clown").transform.position));
        Assert.False(Find("LadderBathroom").activeSelf);
        Run("face BathroomWindow", "tap", "wait 1");
        Assert.True(Printed("Clown animation HitLadder") && Printed("sound Death"));

        Load("Main");
        // Taking Bait closes CellDoor and logs GameOver, while the BloodScreen renderer stays off.
        Run("wait 0.2", "face Bait", "tap", "tap", "wait 0.1");
        Assert.Equal(Interact.State.Closed, Door("CellDoor").state);
        Assert.True(Printed("sound GameOver") && !Get<Renderer>("BloodScreen").enabled);

        Load("Main");
        Run("wait 0.2", "face KeySliding", "tap", "tap", "face DiningDoor", "tap", "tap", "wait 8");
        Assert.True(Near(Find("ClownStreet").transform.position, Find("Clown").transform.position));

        Load("Main");
        Run("wait 0.2", "face Cliff", "hold Vertical 1", "wait 12");
        Assert.True(Printed("sound Death"));

        Load("Main");
        Run("wait 0.2", "face Street", "hold Vertical 1", "wait 15");
        Assert.True(Get<Clown>("Clown").canChase);
    }

    [Fact]
    public void NoAdWithoutTheRemoteFlag()
    {
        string file = Config("config_adDisplay=false\n");
        // The same steps run for a file with the flag false, a path that does not exist and no
        // file at all; only the first reports the flag, the other two log a fetch failure, and
        // none shows an ad.
        foreach (string config in new[] { file, file + ".missing", null })
        {
            Load("Title", config: config);
            Assert.True(Awaited(config == file ? "adDisplay:False" : "Fetch failed for unknown reason"));
            Run("wait 0.1", "tap ButtonPlay");
            Assert.False(Printed("ad interstitial"));
        }
    }

    [Fact]
    public void AudioOffSilencesEverySound()
    {
        Load("Title");
        Run("wait 0.1");
        // With audio off, the other buttons still log their open line but no sound line at all.
        Run("tap ButtonAudio", "tap ButtonOpenFacebook", "tap ButtonInformation");
        Assert.True(Functions.audioOff && Printed("open fb://"));
        Assert.False(Printed("sound "));
    }

    [Fact]
    public void ScreenBarsKeepTheAspectRatio()
    {
        // A 2000x720 screen gets side bars (x above 0.05, width under 0.9, y 0) and a
        // BackgroundCamera, while a 1000x1000 screen gets bars above and below instead.
        Load("Title", 2000, 720);
        Run("wait 0.1");
        Rect wide = Camera.main.rect;
        Assert.True(wide.x > 0.05f && wide.width < 0.9f && wide.y == 0f);
        Assert.NotNull(Find("BackgroundCamera"));
        Load("Title", 1000, 1000);
        Run("wait 0.1");
        Rect tall = Camera.main.rect;
        Assert.True(tall.y > 0.05f && tall.height < 0.9f && tall.x == 0f);
    }
}
