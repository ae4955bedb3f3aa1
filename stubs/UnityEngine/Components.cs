// Stand-in for the Unity engine (UnityEngine): camera, screen, input, audio, rendering and the
// small services the scripts call. Nothing is drawn or heard: what a player would see or hear is
// printed, one line each, after the game time.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public enum CursorLockMode { None, Locked, Confined }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0f, 0f, 1f, 1f);
        public float depth;
        public float fieldOfView = 60f;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public Color backgroundColor;
        public int cullingMask = -1;

        /// The first enabled camera tagged MainCamera in the scene.
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.objects)
                {
                    Camera cam = go.GetComponent<Camera>();
                    if (cam && cam.enabled && go.tag == "MainCamera" && go.inScene && go.activeInHierarchy)
                        return cam;
                }
                return null;
            }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float w = rect.width * Screen.width, h = rect.height * Screen.height;
            float vx = (position.x - rect.x * Screen.width) / w * 2f - 1f;
            float vy = (position.y - rect.y * Screen.height) / h * 2f - 1f;
            float tan = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            return new Ray(transform.position, transform.rotation * new Vector3(vx * tan * w / h, vy * tan, 1f));
        }
    }

    public static class Screen
    {
        public static int width { get; internal set; }
        public static int height { get; internal set; }
    }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
    }

    public static class RenderSettings
    {
        static Color ambient;

        public static Color ambientLight
        {
            get { return ambient; }
            set
            {
                if (!value.Equals(ambient))
                    Engine.Print("light ambient " + value);
                ambient = value;
            }
        }
    }

    public static class Application
    {
        public static void OpenURL(string url) { Engine.Print("open " + url); }
        /// The host is a phone: its input is a touch screen.
        public static bool isMobilePlatform { get { return true; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Print("log " + message); }
        public static void LogError(object message) { Engine.Print("error " + message); }
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
        public Vector2 deltaPosition;
    }

    /// A touch screen, as the host feeds it: one finger and the mouse button Unity makes of it.
    public static class Input
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static Touch? nextTouch;
        internal static bool nextKey;
        static Touch? touch;
        static bool key;

        internal static void BeginFrame()
        {
            touch = nextTouch;
            key = nextKey;
            if (touch.HasValue)
                mousePosition = new Vector3(touch.Value.position.x, touch.Value.position.y, 0f);
            nextTouch = null;
            nextKey = false;
        }

        public static float GetAxis(string axisName)
        {
            float v;
            return axes.TryGetValue(axisName, out v) ? v : 0f;
        }

        public static int touchCount { get { return touch.HasValue ? 1 : 0; } }
        public static Touch GetTouch(int index) { return touch.Value; }
        public static bool anyKeyDown { get { return key || GetMouseButtonDown(0); } }
        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && touch.HasValue && touch.Value.phase == TouchPhase.Began;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && touch.HasValue && touch.Value.phase == TouchPhase.Ended;
        }
    }

    public class AudioClip : Object { }

    public class Texture : Object { }

    public class Texture2D : Texture { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool playOnAwake = true;

        internal override void OnAwake()
        {
            if (enabled)
                OnEnabled();
        }

        internal override void OnEnabled()
        {
            if (playOnAwake && clip)
                Play();
        }

        public void Play() { Engine.Print("sound " + clip.name + " at " + name); }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            Engine.Print("sound " + (clip ? clip.name : "(no clip)") + " at " + name);
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
        {
            Engine.Print("sound " + (clip ? clip.name : "(no clip)") + " at " + position);
        }
    }

    public class Material
    {
        internal readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        internal readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public Texture mainTexture { get; set; }

        public void SetColor(string name, Color color) { colors[name] = color; }

        public Color GetColor(string name)
        {
            Color c;
            return colors.TryGetValue(name, out c) ? c : Color.white;
        }

        public void SetTextureOffset(string name, Vector2 offset) { offsets[name] = offset; }
    }

    public class Renderer : Behaviour
    {
        Material mat;

        public Material material { get { return mat ?? (mat = new Material()); } set { mat = value; } }
    }

    public class TextMesh : Component
    {
        public Color color = Color.white;
    }

    public class AnimationState
    {
        public float speed = 1f;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        string playing;

        public AnimationState this[string name]
        {
            get
            {
                AnimationState s;
                if (!states.TryGetValue(name, out s))
                    states[name] = s = new AnimationState();
                return s;
            }
        }

        public bool Play(string animation)
        {
            if (playing != animation)
                Engine.Print(name + " animation " + animation);
            playing = animation;
            return true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// Loads the scene at the end of the frame, as Unity does.
        public static void LoadScene(string sceneName) { Engine.sceneToLoad = sceneName; }
    }
}
