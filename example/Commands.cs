/*
 * Turns typed command lines into simulated input on Host: touches, key presses, held axes and
 * whole frames, and also prints what an object holds. Start registers the scenes, sets the screen
 * size and loads one scene. Each later line goes through Execute, which drops text after '#',
 * picks the action by its first word, and prints "cannot do" when a command is unknown or its
 * arguments fail. Every touch phase is followed by Host.RunFrame, so the game sees each phase in a
 * frame of its own. TapOn and Face read the main camera's pose at call time to find where to
 * touch.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The host's part of Unity's player: typed commands become touches, keys, held axes and frames.
/// </summary>
public static class Commands
{
    // Degrees the player's view turns for each pixel a finger drags.
    const float DragGain = 0.2f;

    public static void Start(string scene, int width, int height)
    {
        // Scenes are registered before LoadScene so that the scene name it is given can be
        // resolved.
        Scenes.Register();
        Host.SetScreen(width, height);
        Host.LoadScene(scene);
    }

    public static void Execute(string line)
    {
        int hash = line.IndexOf('#');
        // A null separator splits on any whitespace, and RemoveEmptyEntries drops the gaps between
        // repeated spaces, so "tap  Mug # note" becomes ["tap", "Mug"].
        string[] words = (hash >= 0 ? line.Substring(0, hash) : line).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        // The rest of the words are rejoined with single spaces so object names that contain
        // spaces still match; arg is null when only the command word was given.
        string arg = words.Length > 1 ? string.Join(" ", words, 1, words.Length - 1) : null;
        switch (words[0])
        {
            case "tap":
                // A bare "tap" touches the screen centre. A named tap fails only when the object
                // or camera is missing, because TapOn returns true even when it prints that the
                // object is off screen.
                if (arg == null)
                    Tap(Centre());
                else if (!TapOn(arg))
                    break;
                return;
            case "swipe":
                // A swipe is a 200-pixel drag from the centre; any other direction gives a zero
                // vector and falls through to the failure message.
                Vector2 d = arg == "left" ? new Vector2(-200f, 0f) : arg == "right" ? new Vector2(200f, 0f)
                          : arg == "up" ? new Vector2(0f, 200f) : arg == "down" ? new Vector2(0f, -200f) : Vector2.zero;
                if (d.magnitude == 0f)
                    break;
                // Began, Moved and Ended each get a frame, and the move carries the whole offset
                // as its delta.
                Host.Touch(TouchPhase.Began, Centre(), Vector2.zero);
                Host.RunFrame();
                Host.Touch(TouchPhase.Moved, Centre() + d, d);
                Host.RunFrame();
                Host.Touch(TouchPhase.Ended, Centre() + d, Vector2.zero);
                Host.RunFrame();
                return;
            case "face":
                if (arg != null && Face(arg))
                    return;
                break;
            case "hold":
                float v;
                // The axis name is words[1] and the value is words[2], so "hold Vertical 1" works;
                // any further words are ignored.
                if (words.Length > 2 && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out v))
                {
                    Host.HoldAxis(words[1], v);
                    return;
                }
                break;
            case "key":
                // Any argument to "key" is ignored.
                Host.PressKey();
                Host.RunFrame();
                return;
            case "wait":
                float seconds;
                if (arg != null && float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                {
                    Wait(seconds);
                    return;
                }
                break;
            case "show":
                if (arg != null && Show(arg))
                    return;
                break;
        }
        Console.WriteLine("cannot do: " + line.Trim());
    }

    public static void Wait(float seconds)
    {
        // Assumes 60 frames per second, so 0.5 seconds runs 30 frames; a negative time, or one
        // that rounds to zero, runs none.
        for (int i = (int)Math.Round(seconds * 60f); i > 0; i--)
            Host.RunFrame();
    }

    static Vector2 Centre()
    {
        return new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);
    }

    static void Tap(Vector2 p)
    {
        Host.Touch(TouchPhase.Began, p, Vector2.zero);
        Host.RunFrame();
        Host.Touch(TouchPhase.Ended, p, Vector2.zero);
        Host.RunFrame();
    }

    /// <summary>
    /// Taps where the named object shows on the screen, through the main camera.
    /// </summary>
    static bool TapOn(string name)
    {
        GameObject go = Host.Find(name);
        Camera cam = Camera.main;
        if (!go || !cam)
            return false;
        // Brings the object's offset into camera space, where x is right, y is up and z points
        // forward.
        Vector3 l = Quaternion.Inverse(cam.transform.rotation) * (go.transform.position - cam.transform.position);
        float w = cam.rect.width * Screen.width, h = cam.rect.height * Screen.height;
        // Tangent of half the vertical field of view; the horizontal extent is this value scaled
        // by the viewport's aspect w/h.
        float tan = (float)Math.Tan(cam.fieldOfView * 0.5f * Mathf.Deg2Rad);
        // vx and vy run from -1 to 1 across the camera's viewport, so an object straight ahead
        // gives 0,0 and is tapped at the viewport centre.
        float vx = l.x / l.z / (tan * w / h), vy = l.y / l.z / tan;
        // An object behind the camera or beside it, or one that is inactive, is reported and not
        // tapped.
        if (l.z <= 0f || Math.Abs(vx) > 1f || Math.Abs(vy) > 1f || !go.activeInHierarchy)
            Console.WriteLine(name + " is not on the screen");
        else
            Tap(new Vector2(cam.rect.x * Screen.width + (vx + 1f) * 0.5f * w, cam.rect.y * Screen.height + (vy + 1f) * 0.5f * h));
        return true;
    }

    /// <summary>
    /// Finger drags that turn the view onto the named object: one across, then one up or down,
    /// since the game takes a slanting drag for a tap.
    /// </summary>
    static bool Face(string name)
    {
        GameObject go = Host.Find(name);
        if (!go || !Camera.main)
            return false;
        // Axis 0 fixes yaw with a horizontal drag and axis 1 fixes pitch with a vertical drag;
        // each axis has its own touch.
        for (int axis = 0; axis < 2; axis++)
        {
            Vector2 p = Centre();
            // Up to 15 corrective moves are made per axis, and the camera is read again each time,
            // so the game's real response, not DragGain alone, decides when to stop.
            for (int i = 0; i < 15; i++)
            {
                Transform cam = Camera.main.transform;
                Vector3 want = (go.transform.position - cam.position).normalized, now = cam.forward;
                float turn = axis == 0
                    ? ((float)(Math.Atan2(want.x, want.z) - Math.Atan2(now.x, now.z)) * Mathf.Rad2Deg + 540f) % 360f - 180f
                    : (float)(Math.Asin(want.y) - Math.Asin(now.y)) * Mathf.Rad2Deg;
                if (Math.Abs(turn) < 0.2f)
                    break;
                // The touch begins only when a turn is needed, so an already aligned axis gets no
                // touch at all.
                if (i == 0)
                {
                    Host.Touch(TouchPhase.Began, p, Vector2.zero);
                    Host.RunFrame();
                }
                // The drag is turn / DragGain pixels: a 10° turn becomes a 50-pixel move.
                Vector2 d = axis == 0 ? new Vector2(turn / DragGain, 0f) : new Vector2(0f, turn / DragGain);
                p = p + d;
                Host.Touch(TouchPhase.Moved, p, d);
                Host.RunFrame();
            }
            // A finger still at the centre made no move, so no touch began and none is ended.
            if (p.x != Centre().x || p.y != Centre().y)
            {
                Host.Touch(TouchPhase.Ended, p, Vector2.zero);
                Host.RunFrame();
            }
        }
        return true;
    }

    /// <summary>
    /// Prints the object's pose and scale, whether it is active, each component's public fields and
    /// each renderer's material.
    /// </summary>
    static bool Show(string name)
    {
        GameObject go = Host.Find(name);
        if (!go)
            return false;
        Console.WriteLine(string.Format("{0}: position {1} angles {2} scale {3} active {4}", name, go.transform.position, go.transform.eulerAngles, go.transform.localScale, go.activeInHierarchy));
        foreach (Component c in go.GetComponents<Component>())
        {
            // The Transform is skipped because its pose was printed on the line above.
            if (c is Transform)
                continue;
            string text = "  " + c.GetType().Name + ":";
            if (c is Behaviour)
                text += " enabled=" + ((Behaviour)c).enabled;
            if (c is Renderer)
                text += Host.Describe(((Renderer)c).material);
            // Only public instance fields are listed; properties are not read.
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                text += " " + f.Name + "=" + Text(f.GetValue(c));
            Console.WriteLine(text);
        }
        return true;
    }

    static string Text(object value)
    {
        // Unity objects test as false once destroyed, so a destroyed reference also prints "null".
        if (value is UnityEngine.Object)
            return (UnityEngine.Object)value ? ((UnityEngine.Object)value).name : "null";
        if (value is float)
            return ((float)value).ToString("0.00", CultureInfo.InvariantCulture);
        if (value is IList)
        {
            string s = "";
            // Lists and arrays are printed recursively, comma-separated, for example
            // "[Page0,Page1]".
            foreach (object o in (IList)value)
                s += (s.Length > 0 ? "," : "") + Text(o);
            return "[" + s + "]";
        }
        return value == null ? "null" : value.ToString();
    }
}
