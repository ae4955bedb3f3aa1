/*
 * Each fact loads one scene with Load, drives it with the same typed commands a user would enter
 * through Run, then checks object state, transforms, components and the host's log. Printed and
 * Count only see log lines written since the latest Run, or since the end of Load, so a sound,
 * scene or ad check must follow the Run that caused it. Tests never run in parallel, because they
 * share the static host, the random seed and the static flags that Load resets before each scene.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of shared/jobs.md, through the scenes as the host program builds them.
/// </summary>
public class JobTests : Play
{
    [Fact]
    public void TitleScreenButtonsWork()
    {
        Load("Title");
        Run("wait 0.1");
        Assert.Equal(Color.white, Get<TextMesh>("TextTitle").color);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Run("tap ButtonInformation");
        Assert.True(Find("InformationOff").activeSelf && !Find("InformationOn").activeSelf);
        // Both open lines must be logged within this one Run, so the 1.1 second wait gives the
        // second line time to appear.
        Run("tap ButtonOpenTwitter", "wait 1.1");
        Assert.True(Printed("open twitter://user?screen_name=@ExampleStudio") && Printed("open https://twitter.com/ExampleStudio"));
        Run("tap ButtonOpenMoreGame");
        Assert.True(Printed("open https://play.google.com/store/apps/developer?id=ExampleStudio"));
        Run("tap ButtonAudio", "wait 0.1");
        // Music holds several child tracks, and the test reads the first active one, since that is
        // the track the audio button mutes.
        AudioSource music = Children("Music").First(t => t.gameObject.activeSelf).GetComponent<AudioSource>();
        Assert.True(Find("AudioOff").activeSelf && !Find("AudioOn").activeSelf);
        Assert.Equal(0f, music.volume);
        // The second ButtonAudio tap turns audio back on, which the ButtonClick check below needs,
        // because with audio off no sound line is printed.
        Run("tap ButtonAudio", "wait 0.1", "tap ButtonPlay", "wait 2.1");
        Assert.True(Printed("sound ButtonClick") && Printed("scene Main loaded"));
        // Scene loads are logged only after a delay, hence the 2.1 second waits; this check sees
        // only this Run's lines, so it proves a fresh load of Title.
        Run("tap ButtonTitle", "wait 2.1");
        Assert.True(Printed("scene Title loaded"));
    }

    [Fact]
    public void AdsSceneLoadsMain()
    {
        Load("Ads");
        Run("wait 0.1");
        Assert.True(Printed("scene Main loaded"));
    }

    [Fact]
    public void RemoteConfigTurnsAdsOn()
    {
        // Config writes the flag line to a temporary file, and Load points the remote config's
        // file variable at it.
        Load("Title", config: Config("config_adDisplay=true\n"));
        // Awaited polls about 500 times at 10 ms, about five seconds, for the worker thread's
        // line; tapping ButtonPlay before that line could come before ads are turned on.
        Assert.True(Awaited("adDisplay:True"));
        Run("wait 0.1", "tap ButtonPlay");
        Assert.True(Printed("ad interstitial interstitial-id-placeholder shown"));
    }

    [Fact]
    public void ViewTurnsAndPlayerWalks()
    {
        Load("Main");
        Run("wait 0.2", "swipe up", "swipe up", "wait 0.1");
        // Two upward swipes tilt the camera to a local x angle of 290 within one degree, which is
        // -70 in the 0 to 360 range.
        Assert.Equal(290f, Find("Main Camera").transform.localEulerAngles.x, 1);
        // The call button takes two taps and a 4 second walk, after which the player must be past
        // z 2.5 with a wood step sound logged at Feet.
        Run("face Elevator/Floors/0/CallPanel/CallButton", "tap", "tap", "wait 4");
        Vector3 p = Find("Player").transform.position;
        Assert.True(p.z > 2.5f && Printed("sound StepWood at Feet"));
        Run("face Elevator/Model/Buttons/1", "tap", "tap", "wait 4");
        // After the car's button is pressed, the player must be parented to the car model.
        Assert.Equal(Find("Elevator/Model").transform, Find("Player").transform.parent);
    }

    [Fact]
    public void LadderClimbsToTheLanding()
    {
        Load("Main");
        // Holding Vertical at 1 for six seconds walks toward the ladder; the ladder and stone step
        // sounds plus a position above y 2.5 and beyond x -2.5 mark the landing.
        Run("wait 0.2", "face 03Ladder", "hold Vertical 1", "wait 6");
        Vector3 p = Find("Player").transform.position;
        Assert.True(Printed("sound StepLadder at Feet") && Printed("sound StepStone at Feet"));
        Assert.True(p.y > 2.5f && p.x < -2.5f);
    }

    [Fact]
    public void ItemsAreHeldTakenAndCarried()
    {
        Load("Main");
        Run("wait 0.2", "face Mug", "tap", "wait 0.5");
        Transform mug = Find("Mug").transform;
        // A held item switches the cursor texture to CursorHold and is shown at the local angle
        // (290, 20, 0), within 0.01.
        Assert.Equal("CursorHold", Get<Renderer>("Cursor").material.mainTexture.name);
        Assert.True(Near(new Vector3(290f, 20f, 0f), mug.localEulerAngles));
        // The next tap puts the mug back at its startPos; KeyDoor is then taken into the inventory
        // and hidden.
        Run("tap", "face KeyDoor", "tap", "tap");
        Assert.True(Near(Get<Item>("Mug").startPos, mug.position));
        Assert.True(Get<PlayerControl>("Player").HasItem(Find("KeyDoor")) && !Find("KeyDoor").activeSelf);
        // Box needs a tap, a half second wait and two more taps before Ring is in the inventory.
        Run("face Box", "tap", "wait 0.5", "tap", "tap");
        Assert.True(Get<PlayerControl>("Player").HasItem(Find("Ring")));
        // Carrying the bucket parents it to the player and shows HintSpot; tapping HintSpot drops
        // the bucket there and makes Flowers appear.
        Run("face Bucket", "tap", "wait 0.2");
        Assert.True(Find("HintSpot").activeSelf);
        Assert.Equal(Find("Player").transform, Find("Bucket").transform.parent);
        Run("face HintSpot", "tap");
        Assert.True(Near(Find("HintSpot").transform.position, Find("Bucket").transform.position));
        Assert.True(Find("Flowers").activeSelf);
    }

    [Fact]
    public void BookOpensTurnsAndGivesItsItem()
    {
        Load("Main");
        // One left swipe turns Page0 to a local z of 170 within 1.5 seconds, and the PageTurn
        // sound is logged at Book.
        Run("wait 0.2", "face Book", "tap", "swipe left", "wait 1.5");
        Assert.True(Get<Book>("Book").reading && Printed("sound PageTurn at Book"));
        Assert.Equal(170f, Find("Book/Book/Page0").transform.localEulerAngles.z, 1);
        // A tap ends reading, and a further tap after 0.3 seconds takes Photo.
        Run("tap", "wait 0.3", "tap");
        Assert.False(Get<Book>("Book").reading);
        Assert.True(Get<PlayerControl>("Player").HasItem(Find("Photo")));
    }

    [Fact]
    public void DoorsDrawersAndPadlockOpen()
    {
        Load("Main");
        // One tap leaves the door Ajar with its knob turned; another tap a second later swings the
        // hinge to a yaw of 90.
        Run("wait 0.2", "face DoorVertical", "tap", "wait 0.3");
        Assert.Equal(Interact.State.Ajar, Door("DoorVertical").state);
        Assert.NotEqual(0f, Find("DoorVertical/DoorKnob").transform.localEulerAngles.x);
        Run("wait 1", "tap", "wait 4");
        Assert.Equal(90f, Yaw("DoorVerticalHinge"), 0);
        // Hatch, Cupboard and Drawer are tapped in a row with no waits between them, so their
        // motions overlap within the shared 3 seconds.
        Run("face Hatch", "tap", "face Cupboard", "tap", "face Drawer", "tap", "wait 3");
        Assert.Equal(80f, Find("HatchHinge").transform.eulerAngles.x, 0);
        Assert.Equal(90f, Yaw("CupboardHinge"), 0);
        Assert.True(Find("Spoon").activeSelf);
        // Bolt needs two taps a second apart to reach Open, after which its collider is disabled.
        Run("face Bolt", "tap", "wait 1", "tap");
        Assert.Equal(Interact.State.Open, Door("Bolt").state);
        Assert.False(Get<Collider>("Bolt").enabled);
        // KeyPadlock is taken with two taps first; the padlock then unlocks, the Hasp collider is
        // disabled and the padlock falls below y 0.1 within 6 seconds.
        Run("face KeyPadlock", "tap", "tap", "face Padlock", "tap", "tap", "wait 6");
        Assert.True(Printed("sound Unlock at Padlock"));
        Assert.False(Get<Collider>("Hasp").enabled);
        Assert.True(Find("Padlock").transform.position.y < 0.1f);
    }

    [Fact]
    public void ContraptionsAnswerTheirButtons()
    {
        Load("Main");
        // Each of these is faced and tapped once in order; StationDial and TVChannel follow, and a
        // single 9 second wait lets every effect run before the checks.
        string[] buttons = { "FaucetHandle", "Valve", "Handle", "SwitchPush", "SwitchToggle", "OvenKnob", "PowerDial", "TVPower", "Globe", "ToyMobile", "MusicBoxLid", "BalloonBoxLid", "BathroomBlind", "FlushButton" };
        Run("wait 0.2");
        foreach (string button in buttons)
            Run("face " + button, "tap");
        Run("face StationDial", "tap", "face TVChannel", "tap", "wait 9");
        Assert.True(Find("Sink/Water").activeSelf && Find("Pipe/Steam").activeSelf && Find("BulbA").activeSelf && Find("BulbB").activeSelf);
        Assert.True(Get<Gramophone>("Gramophone").isOn && Get<AudioSource>("Gramophone").volume > 0f);
        Assert.True(Find("OvenKnob/Sound").activeSelf && Get<AudioSource>("MusicBox").volume == 1f);
        Radio radio = Get<Radio>("RadioSet/Radio");
        // stationOn and channelOn index the child AudioSource that must be at full volume.
        Assert.Equal(1f, radio.transform.GetChild(radio.stationOn).GetComponent<AudioSource>().volume);
        TVScreen tv = Get<TVScreen>("TV/Screen");
        Assert.True(tv.gameObject.activeSelf && tv.transform.GetChild(tv.channelOn).GetComponent<AudioSource>().volume == 1f);
        Assert.True(Get<Blinds>("BathroomBlind").open && Find("Balloon").transform.position.y >= 0f);
        Assert.NotEqual(0f, Find("Globe").transform.eulerAngles.z);
        Assert.NotEqual(0f, Find("ToyMobile").transform.eulerAngles.z);
        var fan = Get<CeilingFan>("FanCord");
        // FanCord is not in the list above, so its first pull here gives setting 3, and each later
        // pull lowers it by one, down to 0.
        foreach (int setting in new[] { 3, 2, 1, 0 })
        {
            Run("face FanCord", "tap", "wait 5");
            Assert.Equal(setting, fan.setting);
        }
    }

    [Fact]
    public void ElevatorCarriesThePlayer()
    {
        Load("Main");
        Run("wait 0.2", "face Elevator/Floors/0/CallPanel/CallButton", "tap", "tap", "wait 4");
        // Buttons/1 is pressed once more after the ride into the car, and 8.5 seconds bring the
        // car to y 4 with the player above it.
        Run("face Elevator/Model/Buttons/1", "tap", "tap", "wait 4", "face Elevator/Model/Buttons/1", "tap", "wait 8.5");
        Assert.Equal(4f, Find("Elevator/Model").transform.position.y, 1);
        Assert.True(Find("Player").transform.position.y > 4f);
        Assert.True(Printed("sound ElevatorOpen at Doors"));
        Assert.True(Get<Elevator>("Elevator").isOpen);
        // A further tap on Buttons/1 after arrival shuts the doors at once, with no wait.
        Run("face Elevator/Model/Buttons/1", "tap");
        Assert.False(Get<Elevator>("Elevator").isOpen);
    }

    [Fact]
    public void ClownChasesKillsAndKeyReturnsToTitle()
    {
        Load("Main");
        // Two taps on RabbitHutch start the chase; within 12 seconds the clown must laugh, chase
        // and hit, Death must sound, and BloodScreen must sit at local y -0.5.
        Run("wait 0.2", "face RabbitHutch", "tap", "tap", "wait 12");
        Assert.True(Printed("sound ClownLaugh") && Printed("Clown animation Chase") && Printed("Clown animation Hit"));
        Assert.True(Printed("sound Death"));
        Assert.Equal(-0.5f, Find("BloodScreen").transform.localPosition.y, 2);
        // A key press, after the 2.1 second load delay, brings back Title.
        Run("key", "wait 2.1");
        Assert.True(Printed("scene Title loaded"));
    }

    [Fact]
    public void AtmosphereRuns()
    {
        Load("Main");
        GameObject silentMorse = new GameObject("SilentMorse", typeof(AudioSource));
        silentMorse.AddComponent<Morse>().message = "";
        Run("wait 0.1");
        // Just after loading, the Fade material is almost opaque; after the loop and another
        // second its alpha is 0.
        Assert.True(Get<Renderer>("Fade").material.GetColor("_Color").a > 0.9f);
        Assert.False(Get<Renderer>("Ghost").enabled);
        bool beeped = false, silent = false, rippled = false, flashed = false;
        AudioSource morse = Get<AudioSource>("Morse");
        // The loop runs at most 120 * 60 = 7200 frames and stops early once both a ripple and
        // white ambient light have been seen; beeped and silent need the Morse source enabled in
        // some frame and disabled in another.
        for (int i = 0; i < 120 * 60 && !(flashed && rippled); i++)
        {
            Host.RunFrame();
            beeped |= morse.enabled;
            silent |= !morse.enabled;
            rippled |= Find("Ripple(Clone)") != null;
            flashed |= RenderSettings.ambientLight.Equals(Color.white);
        }
        // The grain material's description is taken before another second passes, so the check
        // below proves that it changes over time.
        string grain = Host.Describe(Get<Renderer>("Grain").material);
        Run("wait 1");
        Assert.True(beeped && silent && rippled && flashed && Printed("sound Thunder"));
        Assert.NotEqual(grain, Host.Describe(Get<Renderer>("Grain").material));
        Assert.Equal(0f, Get<Renderer>("Fade").material.GetColor("_Color").a);
        // The hour hand's angle is the local hour times 30, modulo 360; at 15:30, 15.5 * 30 = 465,
        // giving 105.
        float hours = (float)DateTime.Now.TimeOfDay.TotalHours * 30f % 360f;
        Assert.Equal(hours, Find("Clock/H").transform.localEulerAngles.y, 0);
        Assert.NotEqual(new Vector3(3f, -0.2f, -3f), Find("Fish").transform.position);
        // StreetLight0 to StreetLight19 are looked up by name, and between 10 and 19 of them must
        // exist.
        int lamps = Enumerable.Range(0, 20).Count(i => Find("StreetLight" + i) != null);
        Assert.InRange(lamps, 10, 19);
        Assert.Single(Children("Music"), t => t.gameObject.activeSelf);
        Assert.Equal(0.2f, Get<AudioSource>("RainSound").volume);
    }
}
