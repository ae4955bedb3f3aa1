// Host hooks of the Unity engine stand-in: what Unity's player does around the scripts. The host
// program registers its scene builders, loads the first scene, feeds the input for each frame and
// runs the frames. Not part of Unity's own surface.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Host
    {
        static Host() { SetScreen(1280, 720); }

        /// Every printed line, in order.
        public static IList<string> Log { get { lock (Engine.log) return Engine.log.ToArray(); } }

        /// Where the lines are printed as they come (standard output unless set; null for none).
        public static TextWriter Output { get { return Engine.output; } set { Engine.output = value; } }

        /// A scene object by name, active or not; a path such as A/B/C goes down through children.
        public static GameObject Find(string path)
        {
            string[] names = path.Split('/');
            foreach (GameObject go in Engine.objects)
            {
                if (go.name != names[0] || !go.inScene || !go)
                    continue;
                Transform t = go.transform;
                for (int i = 1; i < names.Length && t != null; i++)
                    t = t.Find(names[i]);
                if (t != null)
                    return t.gameObject;
            }
            return null;
        }

        /// A material as a player sees it: its colours by property, its main texture and its texture offsets.
        public static string Describe(Material material)
        {
            string text = "";
            foreach (KeyValuePair<string, Color> c in material.colors)
                text += " " + c.Key + "=" + c.Value;
            text += " mainTexture=" + (material.mainTexture ? material.mainTexture.name : "null");
            foreach (KeyValuePair<string, Vector2> o in material.offsets)
                text += " " + o.Key + ".offset=" + o.Value;
            return text;
        }

        public static void RegisterScene(string name, Action build) { Engine.scenes[name] = build; }

        /// Destroys the objects of the scene running and builds the named one at once.
        public static void LoadScene(string name)
        {
            Input.axes.Clear();
            Engine.LoadScene(name);
        }

        public static void RunFrame() { Engine.RunFrame(); }

        public static void SetScreen(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        /// The finger on the screen in the next frame.
        public static void Touch(TouchPhase phase, Vector2 position, Vector2 delta)
        {
            Input.nextTouch = new Touch { phase = phase, position = position, deltaPosition = delta };
        }

        public static void PressKey() { Input.nextKey = true; }

        public static void HoldAxis(string axis, float value) { Input.axes[axis] = value; }

        /// Keeps an object and its children out of the scene, to be instantiated later.
        public static GameObject MakePrefab(GameObject go)
        {
            go.inScene = false;
            foreach (Transform child in go.transform.children)
                MakePrefab(child.gameObject);
            return go;
        }
    }
}
