/*
 * Builds each scene in code and registers it with Host by name, to run when that scene is loaded.
 * Small helpers each create one object and add its collider, tag, sound source or interaction
 * script, and the scene builders wire the fields that link these objects to one another. Children
 * named Open, Closed, Move, Top and Bottom are created as empty markers at set offsets. The Title
 * and Main scenes both end by calling Shared, which adds the music and the ad objects.
 */
using System;
using UnityEngine;

/// <summary>
/// The scenes, built in code as Unity would load them from its scene files. Art is left out:
/// clips and textures are named blank placeholders, and colliders are plain boxes.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Host.RegisterScene("Title", TitleScene);
        Host.RegisterScene("Main", MainScene);
        // The Ads scene is a single object carrying the Ads component.
        Host.RegisterScene("Ads", () => new GameObject("Ads", typeof(Ads)));
    }

    static GameObject Obj(string name, Transform parent, Vector3 position)
    {
        var go = new GameObject(name);
        // The object is parented first, and its position is then set in world space.
        go.transform.parent = parent;
        go.transform.position = position;
        return go;
    }

    static GameObject Obj(string name, Transform parent, float x, float y, float z)
    {
        // The position given here is local to the parent, and with a null parent it is the world
        // position; the local rotation is reset so the child turns with its parent.
        GameObject go = Obj(name, parent, Vector3.zero);
        go.transform.localPosition = new Vector3(x, y, z);
        go.transform.localRotation = Quaternion.identity;
        return go;
    }

    // A spot around the player's start: yaw in degrees from +z toward +x, distance and height.
    static Vector3 Around(float yaw, float distance, float height)
    {
        // Around(0, d, h) is (0, h, d); Around(-75, 1.3, 1.3) is about (-1.26, 1.3, 0.34), ahead
        // of the start and to the left.
        return new Vector3(Mathf.Sin(yaw * Mathf.Deg2Rad) * distance, height, Mathf.Cos(yaw * Mathf.Deg2Rad) * distance);
    }

    static BoxCollider Box(GameObject go, float x, float y, float z)
    {
        var box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(x, y, z);
        return box;
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    static AudioClip[] Clips(params string[] names)
    {
        // One clip is made for each name, in the same order.
        return Array.ConvertAll(names, Clip);
    }

    // A source that plays its clip from the start (a looping sound); with no clip, one for one-shots.
    static AudioSource Source(GameObject go, string clip = null)
    {
        var source = go.AddComponent<AudioSource>();
        // A source with a clip plays on awake; one without a clip does not.
        source.playOnAwake = clip != null;
        source.clip = clip == null ? null : Clip(clip);
        return source;
    }

    static Interact Use(GameObject go, Interact.Type type, float openAngle = 90f)
    {
        // Every interactable is tagged "Interact" and given all five sounds; only buttons get
        // "Click" as the open sound, and the others get "Open".
        go.tag = "Interact";
        var use = go.AddComponent<Interact>();
        use.type = type;
        use.openAngle = openAngle;
        use.openSound = Clip(type == Interact.Type.Button ? "Click" : "Open");
        use.closeSound = Clip("Close");
        use.lockedSound = Clip("Locked");
        use.unlockSound = Clip("Unlock");
        use.ajarSound = Clip("Ajar");
        // Buttons and locks carry their own sound source; hinged parts and sliders get theirs on
        // the hinge or frame created by Hinged and Slider.
        if (type == Interact.Type.Button || type == Interact.Type.Lock)
            Source(go);
        return use;
    }

    // A push button at a spot, with the script that answers its PushButton.
    static T Push<T>(string name, Transform parent, Vector3 position) where T : Component
    {
        GameObject go = Obj(name, parent, position);
        // Every push button has a 0.12 cube collider.
        Box(go, 0.12f, 0.12f, 0.12f);
        Use(go, Interact.Type.Button);
        return go.AddComponent<T>();
    }

    // A door, lid or hatch on a hinge that carries its sound.
    static Interact Hinged(string name, Interact.Type type, Vector3 hinge, float yaw, Vector3 offset, Vector3 size, float openAngle)
    {
        GameObject h = Obj(name + "Hinge", null, hinge);
        // The hinge turns by yaw about the vertical axis, and the panel sits at offset in the
        // hinge's local space, so turning the hinge swings the panel around it.
        h.transform.eulerAngles = new Vector3(0f, yaw, 0f);
        Source(h);
        GameObject panel = Obj(name, h.transform, offset.x, offset.y, offset.z);
        Box(panel, size.x, size.y, size.z);
        return Use(panel, type, openAngle);
    }

    // A drawer or bolt sliding between its Closed marker and its Open one.
    static Interact Slider(string name, Vector3 position, Vector3 open)
    {
        GameObject frame = Obj(name + "Frame", null, position);
        Source(frame);
        // Frame and part share one world position, so the part's local position is zero; the Open
        // marker sits at the given local offset and the Closed marker at the part's own origin.
        GameObject part = Obj(name, frame.transform, position);
        Box(part, 0.3f, 0.12f, 0.3f);
        Obj("Open", part.transform, open.x, open.y, open.z);
        Obj("Closed", part.transform, 0f, 0f, 0f);
        return Use(part, Interact.Type.Linear);
    }

    static Item Thing(string name, Item.Type type, Vector3 position, Item.MaterialType material = Item.MaterialType.Standard)
    {
        GameObject go = Obj(name, null, position);
        // Every item is tagged "Item" and gets a 0.15 cube collider, which some items replace
        // below.
        go.tag = "Item";
        Box(go, 0.15f, 0.15f, 0.15f);
        var item = go.AddComponent<Item>();
        item.type = type;
        item.materialType = material;
        return item;
    }

    static Renderer Overlay(string name, Transform parent, float z)
    {
        // The renderer sits z units along the parent's local forward axis.
        return Obj(name, parent, 0f, 0f, z).AddComponent<Renderer>();
    }

    static Camera Eye(Transform parent, Vector3 position)
    {
        GameObject go = Obj("Main Camera", parent, position.x, position.y, position.z);
        // The MainCamera tag is what lets Camera.main, which TapOn and Face use, find this camera;
        // the Fade overlay sits 0.3 in front of it.
        go.tag = "MainCamera";
        go.AddComponent<Camera>();
        go.AddComponent<AudioSource>();
        go.AddComponent<FixAspectRatio>();
        Overlay("Fade", go.transform, 0.3f).gameObject.AddComponent<Fade>();
        return go.GetComponent<Camera>();
    }

    static Button Button(string name, Transform parent, Vector3 position, string on = null, string off = null)
    {
        GameObject go = Obj(name, parent, position.x, position.y, position.z);
        Box(go, 0.5f, 0.3f, 0.05f);
        var button = go.AddComponent<Button>();
        button.clickSound = Clip("ButtonClick");
        // Toggle children are created only when an on name is given, and the off name is used only
        // in that case.
        if (on != null)
        {
            button.toggleOnGO = Obj(on, go.transform, 0f, 0f, 0f);
            button.toggleOffGO = Obj(off, go.transform, 0f, 0f, 0f);
        }
        return button;
    }

    // The music, one track of which is picked at random, and the ads with their remote switch.
    static void Shared()
    {
        GameObject music = Obj("Music", null, Vector3.zero);
        var tracks = new GameObject[3];
        for (int i = 0; i < tracks.Length; i++)
        {
            tracks[i] = Obj("Track" + i, music.transform, 0f, 0f, 0f);
            Source(tracks[i], "Music" + i);
            // Each track gets a looping clip named Music0 to Music2 and a maximum volume of 0.5;
            // every track starts inactive.
            tracks[i].AddComponent<AudioVolume>().maxVolume = 0.5f;
            tracks[i].SetActive(false);
        }
        music.AddComponent<Music>().track = tracks;
        GameObject ads = Obj("AdsManager", null, Vector3.zero);
        ads.AddComponent<RemoteConfig>();
        var admob = ads.AddComponent<LoadAdmobAd>();
        admob.appId = "app-id-placeholder";
        admob.interstitialId = "interstitial-id-placeholder";
    }

    static void TitleScene()
    {
        // The title camera sits at the origin, and the title and buttons are placed 5 units ahead
        // along +z.
        Eye(null, Vector3.zero);
        GameObject title = Obj("Title", null, 0f, 1.8f, 5f);
        title.AddComponent<TitleLogic>();
        Obj("TextTitle", title.transform, 0f, 0f, 0f).AddComponent<TextMesh>().color = new Color(0.3f, 0.3f, 0.3f);
        Button("ButtonPlay", null, new Vector3(0f, 0f, 5f));
        Button("ButtonAudio", null, new Vector3(-2f, -1.5f, 5f), "AudioOn", "AudioOff");
        Button("ButtonInformation", null, new Vector3(-1f, -1.5f, 5f), "InformationOn", "InformationOff");
        Button("ButtonOpenFacebook", null, new Vector3(0f, -1.5f, 5f));
        Button("ButtonOpenTwitter", null, new Vector3(1f, -1.5f, 5f));
        Button("ButtonOpenMoreGame", null, new Vector3(2f, -1.5f, 5f));
        Shared();
    }

    static void MainScene()
    {
        new GameObject("Swipe", typeof(Swipe));

        // The player: feet on the floor at the origin, looking along +z.
        GameObject player = Obj("Player", null, Vector3.zero);
        player.tag = "Player";
        // Layer 2 is Unity's built-in Ignore Raycast layer.
        player.layer = 2;
        var controller = player.AddComponent<CharacterController>();
        controller.center = new Vector3(0f, 0.9f, 0f);
        controller.height = 1.8f;
        // A second box, disabled at build time, is handed to PlayerControl together with the
        // kinematic body created below.
        BoxCollider death = Box(player, 0.5f, 0.3f, 1.6f);
        death.center = new Vector3(0f, 0.15f, 0f);
        death.enabled = false;
        player.AddComponent<Rigidbody>().isKinematic = true;
        Source(Obj("Feet", player.transform, 0f, 0f, 0f));
        // Eye height 1.8 matches the controller's height of 1.8.
        Camera cam = Eye(player.transform, new Vector3(0f, 1.8f, 0f));
        Overlay("Grain", cam.transform, 0.31f).gameObject.AddComponent<Grain>();
        // Parented to the camera and scaled to 0.2, this button stays in the upper left of the
        // view.
        Button("ButtonTitle", cam.transform, new Vector3(-0.55f, 0.28f, 0.7f)).transform.localScale = Vector3.one * 0.2f;
        GameObject inventory = Obj("Inventory", null, Vector3.zero);
        var pc = player.AddComponent<PlayerControl>();
        pc.deathCollider = death;
        pc.deathBody = player.GetComponent<Rigidbody>();
        pc.cursorR = Overlay("Cursor", cam.transform, 0.5f);
        pc.bloodR = Overlay("BloodScreen", cam.transform, 0.65f);
        pc.bloodScreen = pc.bloodR.transform;
        // This moves the blood overlay one unit above the line of sight, replacing the position
        // Overlay gave it.
        pc.bloodScreen.localPosition = new Vector3(0f, 1f, 0.65f);
        pc.inventory = inventory.transform;
        pc.cursor = new Texture2D[] { new Texture2D { name = "CursorHold" }, new Texture2D { name = "CursorIdle" }, new Texture2D { name = "CursorUse" } };
        pc.surfaceSound = Clips("StepGrass", "StepWood", "StepStone", "StepLadder");
        pc.deathSound = Clips("Death0", "Death1");
        pc.itemSound = Clips("ItemStandard", "ItemCeramic", "ItemGlass", "ItemMetal", "ItemSmall");
        pc.gameOverSound = Clip("GameOver");
        pc.takeSound = Clip("Take");

        // The ground floor, its surface sound the second; a ladder up to a landing; the drop past
        // x 10 and the street beyond x -18.
        GameObject floor = Obj("01Floor", null, new Vector3(-10f, -0.5f, 5f));
        // The floor box's top is at y 0, and it spans x -30 to 10 and z -15 to 25, so stepping
        // past x 10 leaves it.
        floor.layer = 9;
        Box(floor, 40f, 1f, 40f);
        GameObject landing = Obj("02Landing", null, new Vector3(-3.3f, 2.25f, 2f));
        landing.layer = 9;
        Box(landing, 3.6f, 0.5f, 3f);
        GameObject ladder = Obj("03Ladder", null, new Vector3(-2.2f, 1.25f, 2f));
        ladder.layer = 8;
        ladder.transform.eulerAngles = new Vector3(0f, -90f, 0f);
        Box(ladder, 0.8f, 2.5f, 0.1f);
        // Cliff and Street are empty markers with no collider.
        Obj("Cliff", null, new Vector3(14f, 1.9f, 0f));
        Obj("Street", null, new Vector3(-24f, 1.9f, -6f));

        // Items within reach of the start, at eye height and below.
        Thing("Mug", Item.Type.Standard, Around(-75f, 1.3f, 1.3f), Item.MaterialType.Ceramic);
        Item book = Thing("Book", Item.Type.Book, Around(-60f, 1.3f, 1.3f));
        Source(book.gameObject);
        GameObject cover = Obj("Book", book.transform, 0f, 0f, 0f);
        Obj("Text", cover.transform, 0f, 0.03f, 0f);
        var reader = book.gameObject.AddComponent<Book>();
        reader.sound = Clip("PageTurn");
        reader.pages = new Transform[] { Obj("Page0", cover.transform, 0f, 0.02f, 0f).transform, Obj("Page1", cover.transform, 0f, 0.02f, 0f).transform };
        // The photo sits 0.04 above the book and is listed as inside it, with its collider
        // disabled at build time.
        Item photo = Thing("Photo", Item.Type.Take, Around(-60f, 1.3f, 1.3f) + Vector3.up * 0.04f);
        photo.inside = book.transform;
        photo.GetComponent<BoxCollider>().size = new Vector3(0.6f, 0.02f, 0.3f);
        photo.GetComponent<Collider>().enabled = false;
        Item box = Thing("Box", Item.Type.Standard, Around(-45f, 1.3f, 1.3f));
        // The ring is placed at the box's spot and listed as inside it, with its collider disabled
        // at build time.
        Item ring = Thing("Ring", Item.Type.Take, Around(-45f, 1.3f, 1.3f), Item.MaterialType.Small);
        ring.inside = box.transform;
        ring.GetComponent<BoxCollider>().size = Vector3.one * 0.5f;
        ring.GetComponent<Collider>().enabled = false;
        Item bucket = Thing("Bucket", Item.Type.Carry, Around(-30f, 1.3f, 1.3f), Item.MaterialType.Metal);
        bucket.viewDistance = 0.3f;
        // The hint spot is at yaw 40, 0.8 out and 0.5 up; its flowers sit 0.1 higher and start
        // inactive.
        GameObject spot = Obj("HintSpot", null, Around(40f, 0.8f, 0.5f));
        spot.tag = "Hint";
        Box(spot, 0.3f, 0.05f, 0.3f);
        GameObject flowers = Obj("Flowers", null, Around(40f, 0.8f, 0.6f));
        flowers.SetActive(false);
        spot.AddComponent<Hint>().showOnDrop = flowers;
        bucket.hints = new GameObject[] { spot };
        Item keyDoor = Thing("KeyDoor", Item.Type.Take, Around(-15f, 1.3f, 1.3f), Item.MaterialType.Metal);
        Item keySliding = Thing("KeySliding", Item.Type.Take, Around(0f, 1.3f, 1.3f), Item.MaterialType.Metal);
        Item keyPadlock = Thing("KeyPadlock", Item.Type.Take, Around(15f, 1.3f, 1.3f), Item.MaterialType.Metal);
        Thing("Bait", Item.Type.Standard, Around(30f, 1.3f, 1.3f)).gameObject.AddComponent<Trap>();

        // Doors, drawers, bolts and locks, behind the start.
        Interact door = Hinged("DoorVertical", Interact.Type.Vertical, new Vector3(-0.4f, 0f, -1.5f), 0f, new Vector3(0.4f, 1f, 0f), new Vector3(0.08f, 2f, 0.8f), 90f);
        door.transform.localEulerAngles = new Vector3(0f, 90f, 0f);
        Obj("DoorKnob", door.transform, 0.06f, 0f, 0.3f);
        // The hinge yaw equals the Around angle, so the hinge's forward axis points straight out
        // from the start; the safe, cell door, window and box lids are built the same way.
        Hinged("Hatch", Interact.Type.Horizontal, Around(150f, 1.3f, 1.1f), 150f, new Vector3(0f, 0.2f, 0f), new Vector3(0.4f, 0.4f, 0.05f), 80f);
        Interact cupboard = Hinged("Cupboard", Interact.Type.VerticalInverse, Around(210f, 1.3f, 1.3f), 0f, new Vector3(0.2f, 0f, 0f), new Vector3(0.4f, 0.5f, 0.05f), 90f);
        Interact drawer = Slider("Drawer", Around(125f, 1.2f, 1.0f), new Vector3(-0.25f, 0f, 0.15f));
        // Parenting the spoon to the drawer's frame keeps it out of the sliding part; it starts
        // inactive and is passed to the drawer as enableOnUse.
        GameObject spoon = Obj("Spoon", drawer.transform.parent, Around(125f, 1.2f, 1.05f));
        spoon.SetActive(false);
        drawer.enableOnUse = spoon;
        Interact wardrobe = Hinged("Wardrobe", Interact.Type.VerticalInverse, Around(235f, 1.2f, 1.0f), 0f, new Vector3(0.15f, 0f, 0f), new Vector3(0.3f, 0.3f, 0.05f), 90f);
        // The wardrobe lists the cupboard as required to be open, and the safe lists the drawer as
        // required to be closed.
        wardrobe.requiredToBeOpen = new Interact[] { cupboard };
        Interact safe = Hinged("Safe", Interact.Type.Horizontal, Around(150f, 1.3f, 2.3f), 150f, new Vector3(0f, 0.15f, 0f), new Vector3(0.3f, 0.3f, 0.05f), 80f);
        safe.requiredToBeClosed = new Interact[] { drawer };
        Interact locked = Hinged("LockedDoor", Interact.Type.VerticalInverse, Around(210f, 1.3f, 2.4f), 0f, new Vector3(0.15f, 0f, 0f), new Vector3(0.3f, 0.3f, 0.05f), 90f);
        locked.lockedWith = keyDoor.gameObject;
        Interact bolt = Slider("Bolt", Around(125f, 1.2f, 2.3f), new Vector3(0.15f, 0f, 0f));
        bolt.singleUse = true;
        GameObject padlock = Obj("Padlock", null, Around(235f, 1.2f, 2.3f));
        Box(padlock, 0.12f, 0.12f, 0.06f);
        // The padlock is a Lock-type interactable that names the padlock key; its Lock component
        // holds the hasp's box collider, and a Pivot child carries an Open marker 0.1 up.
        Use(padlock, Interact.Type.Lock).lockedWith = keyPadlock.gameObject;
        padlock.AddComponent<Rigidbody>().isKinematic = true;
        Obj("Open", Obj("Pivot", padlock.transform, 0f, 0f, 0f).transform, 0f, 0.1f, 0f);
        GameObject hasp = Obj("Hasp", null, Around(235f, 1.4f, 2.3f));
        padlock.AddComponent<Lock>().lockedObject = Box(hasp, 0.25f, 0.25f, 0.05f);
        Interact cell = Hinged("CellDoor", Interact.Type.Horizontal, Around(100f, 1.4f, 1.2f), 100f, new Vector3(0f, 0.2f, 0f), new Vector3(0.4f, 0.4f, 0.05f), 80f);
        // Unlike the other hinged parts, the cell door starts in the Open state.
        cell.state = Interact.State.Open;
        Interact study = Hinged("StudyDoor", Interact.Type.VerticalInverse, Around(265f, 1.4f, 1.3f), 0f, new Vector3(0.15f, 0f, 0f), new Vector3(0.3f, 0.4f, 0.05f), 90f);
        Interact window = Hinged("BathroomWindow", Interact.Type.Horizontal, Around(265f, 1.3f, 2.3f), 265f, new Vector3(0f, 0.15f, 0f), new Vector3(0.3f, 0.3f, 0.05f), 80f);

        // Contraptions, above eye height ahead, and low down.
        GameObject fan = Obj("Fan", null, new Vector3(-1.5f, 3.2f, 0.5f));
        // The fan hangs at a fixed point overhead, while its cord is a push button within reach.
        var ceilingFan = Push<CeilingFan>("FanCord", null, Around(-75f, 1.3f, 2.4f));
        ceilingFan.blades = Obj("Blades", fan.transform, 0f, 0f, 0f).transform;
        ceilingFan.bladeSound = Source(fan, "FanHum");
        GameObject bulbA = Obj("BulbA", null, new Vector3(-1f, 3f, 1f));
        GameObject bulbB = Obj("BulbB", null, new Vector3(-0.5f, 3f, 1f));
        var push = Push<LightSwitch>("SwitchPush", null, Around(-60f, 1.3f, 2.4f));
        push.type = LightSwitch.Type.Push;
        push.bulbLight = bulbA;
        // The push switch gets Move, Open and Closed markers, and the toggle switch only a Move
        // marker.
        Obj("Move", push.transform, 0f, 0f, 0f);
        Obj("Open", push.transform, 0f, 0f, 0.02f);
        Obj("Closed", push.transform, 0f, 0f, 0f);
        var toggle = Push<LightSwitch>("SwitchToggle", null, Around(-45f, 1.3f, 2.4f));
        toggle.type = LightSwitch.Type.Toggle;
        toggle.bulbLight = bulbB;
        Obj("Move", toggle.transform, 0f, 0f, 0f);
        GameObject blindCover = Obj("BlindCover", null, Around(-30f, 2.6f, 3.2f));
        Box(blindCover, 1f, 1f, 0.05f);
        // The blind button is a child of the cover but placed in world coordinates; the two slats
        // start turned 180°.
        var blinds = Push<Blinds>("BathroomBlind", blindCover.transform, Around(-30f, 1.3f, 2.4f));
        blinds.slat = new Transform[] { Obj("Slat0", blindCover.transform, 0f, 0.2f, 0f).transform, Obj("Slat1", blindCover.transform, 0f, -0.2f, 0f).transform };
        foreach (Transform slat in blinds.slat)
            slat.localEulerAngles = new Vector3(0f, 180f, 0f);
        GameObject pipe = Obj("Pipe", null, Around(-15f, 1.5f, 2.4f));
        Push<Valve>("Valve", pipe.transform, Around(-15f, 1.3f, 2.4f));
        Obj("Steam", pipe.transform, 0f, 0.3f, 0f).AddComponent<Renderer>();
        GameObject sink = Obj("Sink", null, Around(0f, 1.5f, 2.2f));
        Push<Faucet>("FaucetHandle", sink.transform, Around(0f, 1.3f, 2.4f));
        Obj("Water", sink.transform, 0f, 0f, 0f).AddComponent<Renderer>();
        GameObject gramophone = Obj("Gramophone", null, Around(15f, 1.8f, 2.2f));
        Source(gramophone, "GramophoneMusic");
        gramophone.AddComponent<Gramophone>();
        Obj("Record", gramophone.transform, 0f, 0f, 0f);
        Obj("Top", gramophone.transform, 0f, 0.3f, 0f);
        // The handle is placed at the same world point as the crank it is parented to.
        Push<GramophoneHandle>("Handle", Obj("Crank", gramophone.transform, Around(15f, 1.3f, 2.4f)).transform, Around(15f, 1.3f, 2.4f));
        GameObject radioSet = Obj("RadioSet", null, Around(37f, 1.8f, 2.2f));
        GameObject radio = Obj("Radio", radioSet.transform, 0f, 0f, 0f);
        Source(Obj("Station0", radio.transform, 0f, 0f, 0f), "Station0");
        Source(Obj("Station1", radio.transform, 0f, 0f, 0f), "Station1");
        radio.AddComponent<Radio>();
        Obj("Speaker", radioSet.transform, 0f, 0.2f, 0f);
        Push<RadioDial>("PowerDial", radioSet.transform, Around(30f, 1.3f, 2.4f)).type = RadioDial.Type.Power;
        Push<RadioDial>("StationDial", radioSet.transform, Around(45f, 1.3f, 2.4f)).type = RadioDial.Type.Station;
        GameObject tv = Obj("TV", null, Around(67f, 1.8f, 2.2f));
        GameObject tvScreen = Obj("Screen", tv.transform, 0f, 0f, 0f);
        // Each of the three channels is its own child holding a looping clip.
        for (int i = 0; i < 3; i++)
            Source(Obj("Channel" + i, tvScreen.transform, 0f, 0f, 0f), "Channel" + i);
        tvScreen.AddComponent<Renderer>();
        tvScreen.AddComponent<TVScreen>();
        GameObject tvButtons = Obj("Buttons", tv.transform, 0f, 0f, 0f);
        Push<TVButton>("TVPower", tvButtons.transform, Around(60f, 1.3f, 2.4f)).type = TVButton.Type.Power;
        Push<TVButton>("TVChannel", tvButtons.transform, Around(75f, 1.3f, 2.4f)).type = TVButton.Type.Station;
        Push<Globe>("Globe", null, Around(45f, 1.3f, 1.3f));
        Push<ToyMobile>("ToyMobile", null, Around(60f, 1.3f, 1.3f));
        GameObject gas = Obj("Sound", Push<OvenKnob>("OvenKnob", null, Around(75f, 1.3f, 1.3f)).transform, 0f, 0f, 0f);
        Source(gas, "Gas");
        // The gas sound child starts inactive, so its clip stays silent while the object is off.
        gas.SetActive(false);
        GameObject toilet = Obj("Toilet", null, Around(-40f, 1.2f, 0.3f));
        foreach (string part in new string[] { "WaterCistern", "WaterBowl" })
        {
            // The cistern sits 0.3 above the bowl, and each has Top and Bottom markers 0.2 apart.
            GameObject water = Obj(part, toilet.transform, 0f, part == "WaterBowl" ? 0f : 0.3f, 0f);
            Obj("Top", water.transform, 0f, 0f, 0f);
            Obj("Bottom", water.transform, 0f, -0.2f, 0f);
        }
        GameObject lever = Obj("Lever", toilet.transform, Around(-40f, 0.8f, 0.5f));
        lever.transform.localEulerAngles = new Vector3(0f, 90f, 0f);
        var flush = Push<Toilet>("FlushButton", lever.transform, Around(-40f, 0.8f, 0.5f));
        flush.flushSound = Clip("Flush");
        flush.noWaterSound = Clip("NoWater");
        GameObject musicBox = Obj("MusicBox", null, Around(-15f, 0.9f, 0.4f));
        Interact lid = Hinged("MusicBoxLid", Interact.Type.Horizontal, Around(-15f, 0.8f, 0.45f), -15f, new Vector3(0f, 0.05f, 0f), new Vector3(0.2f, 0.05f, 0.2f), 80f);
        Source(musicBox, "MusicBoxTune");
        musicBox.AddComponent<MusicBox>().interaction = lid;
        Interact boxLid = Hinged("BalloonBoxLid", Interact.Type.Horizontal, Around(15f, 0.8f, 0.45f), 15f, new Vector3(0f, 0.05f, 0f), new Vector3(0.2f, 0.05f, 0.2f), 80f);
        // A negative distance puts the balloon on the far side of the start, at yaw 195; its
        // inside field is the box lid.
        Obj("Balloon", null, Around(15f, 0.9f, -0.5f)).AddComponent<Balloon>().inside = boxLid;

        // The elevator ahead: two floors four units apart, each with its doors and call button.
        GameObject elevator = Obj("Elevator", null, new Vector3(0f, 0f, 5f));
        GameObject floors = Obj("Floors", elevator.transform, 0f, 0f, 0f);
        var stops = new Transform[2];
        for (int i = 0; i < 2; i++)
        {
            // Stops are named "0" and "1" at heights 0 and 4, and each has its doors 1.05 in front
            // of the shaft centre.
            stops[i] = Obj(i.ToString(), floors.transform, 0f, 4f * i, 0f).transform;
            GameObject doors = Obj("Doors", stops[i], 0f, 0f, -1.05f);
            Source(doors);
            foreach (string side in new string[] { "DoorL", "DoorR" })
            {
                float x = side == "DoorL" ? -0.3f : 0.3f;
                GameObject leaf = Obj(side, doors.transform, x, 1f, 0f);
                // Each leaf's Open marker is twice its offset, so DoorL opens toward x -0.6 and
                // DoorR toward x 0.6.
                Obj("Open", leaf.transform, x * 2f, 0f, 0f);
                Obj("Closed", leaf.transform, 0f, 0f, 0f);
            }
            var elevatorDoors = doors.AddComponent<ElevatorDoors>();
            elevatorDoors.openSound = Clip("ElevatorOpen");
            elevatorDoors.closeSound = Clip("ElevatorClose");
            // The call button is placed at the panel's own world point: for stop 1 that is (0,4,5)
            // + (1,1.2,-1.15) = (1,5.2,3.85).
            Push<ElevatorButton>("CallButton", Obj("CallPanel", stops[i], 1f, 1.2f, -1.15f).transform, stops[i].position + new Vector3(1f, 1.2f, -1.15f)).type = ElevatorButton.Type.Call;
        }
        GameObject car = Obj("Model", elevator.transform, 0f, 0f, 0f);
        // The car is tagged "Moving" and carries a 2 by 2 floor box.
        car.tag = "Moving";
        Box(car, 2f, 0.1f, 2f);
        GameObject carDoor = Obj("Door", car.transform, 0f, 1f, -1f);
        Obj("Open", carDoor.transform, -0.8f, 0f, 0f);
        Obj("Closed", carDoor.transform, 0f, 0f, 0f);
        GameObject panel = Obj("Buttons", car.transform, 0.9f, 1.2f, 0.9f);
        for (int i = 0; i < 2; i++)
            Push<ElevatorButton>(i.ToString(), panel.transform, panel.transform.position + Vector3.up * 0.15f * i).type = ElevatorButton.Type.Floor;
        elevator.AddComponent<Elevator>().floor = stops;

        // The clown, its spots, and the house's landmarks that GameLogic watches.
        GameObject clown = Obj("Clown", null, new Vector3(9f, 0f, 8f));
        // A box 1.8 high centred at 0.9 puts the clown's feet on the ground.
        Box(clown, 0.6f, 1.8f, 0.6f).center = new Vector3(0f, 0.9f, 0f);
        clown.AddComponent<Animation>();
        var clownScript = clown.AddComponent<Clown>();
        clownScript.player = player.transform;
        clownScript.ladderTop = Obj("LadderTop", null, new Vector3(-8f, 1.5f, 12.5f)).transform;
        clownScript.chaseSound = Clip("ClownLaugh");
        GameObject hutch = Obj("RabbitHutch", null, new Vector3(6f, 0.5f, -6f));
        Box(hutch, 1f, 1f, 1f);
        GameObject rain = Obj("RainSound", null, Vector3.zero);
        var logic = Obj("Scene", null, Vector3.zero).AddComponent<GameLogic>();
        logic.ladderBathroom = Obj("LadderBathroom", null, new Vector3(-8f, 0f, 12f));
        // The bathroom ladder starts inactive.
        logic.ladderBathroom.SetActive(false);
        logic.ladderStudy = Obj("LadderStudy", null, new Vector3(-10f, 2f, -8f));
        logic.slidingKey = keySliding.gameObject;
        logic.clown = clown.transform;
        logic.clownBathroom = Obj("ClownBathroom", null, new Vector3(-8f, -2f, 12f)).transform;
        logic.clownRabbit = Obj("ClownRabbit", null, new Vector3(9f, 0f, -8f)).transform;
        logic.clownSewer = Obj("ClownSewer", null, new Vector3(-2f, 0f, -2f)).transform;
        logic.clownSliding = Obj("ClownSliding", null, new Vector3(9f, 0f, 8f)).transform;
        logic.clownStreet = Obj("ClownStreet", null, new Vector3(-22f, 0f, 2f)).transform;
        logic.clownStudy = Obj("ClownStudy", null, new Vector3(-10f, 4f, -8f)).transform;
        logic.player = player.transform;
        logic.rabbitHutch = hutch.transform;
        logic.diningDoor = Obj("DiningDoor", null, new Vector3(8f, 0f, 6f)).transform;
        logic.kitchenDoor = Obj("KitchenDoor", null, new Vector3(8f, 0f, 10f)).transform;
        logic.frontDoor = Obj("FrontDoor", null, new Vector3(-12f, 0f, -4f)).transform;
        logic.bathroomBlind = blinds;
        logic.bathroomWindow = window;
        logic.cellDoor = cell;
        logic.studyDoor = study;
        logic.clownScript = clownScript;
        logic.playerScript = pc;
        // The rain source plays its clip from the start, as every source given a clip does.
        logic.rain = Source(rain, "Rain");

        // Atmosphere: rain and lightning, a pool with fish, lights, clock, pendulum and sounds.
        GameObject splash = Host.MakePrefab(Obj("Splash", null, Vector3.zero));
        splash.AddComponent<Renderer>();
        var splashRing = splash.AddComponent<Ripple>();
        // The splash ring is faster and smaller than the ripple ring.
        splashRing.speed = 4f;
        splashRing.size = 0.3f;
        GameObject ripple = Host.MakePrefab(Obj("Ripple", null, Vector3.zero));
        ripple.AddComponent<Renderer>();
        var rippleRing = ripple.AddComponent<Ripple>();
        rippleRing.speed = 2f;
        rippleRing.size = 1f;
        GameObject drop = Host.MakePrefab(Obj("Raindrop", null, Vector3.zero));
        // Raindrops share the player's layer 2 and carry a non-kinematic Rigidbody.
        drop.layer = 2;
        Box(drop, 0.02f, 0.1f, 0.02f);
        drop.AddComponent<Rigidbody>();
        var raindrop = drop.AddComponent<Raindrop>();
        raindrop.ripplePrefab = ripple;
        raindrop.splashPrefab = splash;
        var storm = Obj("Rain", null, Vector3.zero).AddComponent<Rain>();
        storm.rainPrefab = drop;
        storm.thunderSound = Clips("Thunder0", "Thunder1");
        GameObject pool = Obj("Pool", null, new Vector3(3f, 0.03f, -3f));
        pool.tag = "Water";
        // The pool box is tagged "Water" and its top is at y 0.06.
        Box(pool, 2.5f, 0.06f, 2.5f);
        Obj("Fish", null, new Vector3(3f, -0.2f, -3f)).AddComponent<Fish>();
        GameObject clock = Obj("Clock", null, new Vector3(-3f, 2.5f, -3f));
        clock.AddComponent<Clock>();
        foreach (string hand in new string[] { "H", "M", "S" })
            Obj(hand, clock.transform, 0f, 0f, 0f);
        Obj("Candle", null, new Vector3(-2f, 1f, -3f)).AddComponent<Renderer>().gameObject.AddComponent<FlickeringLight>();
        Box(Obj("FridgeShelf", null, new Vector3(5f, 1.6f, 3f)), 0.5f, 0.05f, 0.5f);
        Obj("FridgeLight", null, new Vector3(5f, 1f, 3f)).AddComponent<Renderer>().gameObject.AddComponent<FridgeLight>();
        Obj("Pendulum", Obj("PendulumPivot", null, new Vector3(-3f, 2f, -2.5f)).transform, 0f, -0.5f, 0f).AddComponent<Pendulum>();
        for (int i = 0; i < 20; i++)
            Obj("StreetLight" + i, null, new Vector3(-25f, 3f, -10f + i * 2f)).AddComponent<StreetLight>();
        GameObject morse = Obj("Morse", null, new Vector3(-2f, 1f, -4f));
        Source(morse, "Beep");
        morse.AddComponent<AudioVolume>().maxVolume = 0.3f;
        var beeper = morse.AddComponent<Morse>();
        beeper.message = "SOS";
        // The beeper's message is "SOS", and it is marked off by default.
        beeper.offByDefault = true;
        Obj("Ghost", null, new Vector3(-4f, 1f, -6f)).AddComponent<Renderer>().gameObject.AddComponent<HideAtStart>();
        Shared();
    }
}
