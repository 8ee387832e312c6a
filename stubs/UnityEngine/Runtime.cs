// Stand-in for the Unity engine's runtime (UnityEngine): the frame loop, scene loading, the
// immediate-mode GUI (recorded, not drawn), mouse input, time, resources and PlayerPrefs.
// Engine is not the engine's API: it is what the host program and the tests use to drive it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    // One element that a frame's GUI drew: its kind, rect, and text or texture name.
    public class GuiElement
    {
        public string kind;
        public Rect rect;
        public string text;

        public override string ToString() { return kind + " \"" + text + "\" " + rect; }
    }

    public static class Engine
    {
        public static float step = 0.02f;
        // The scene builders by scene name; the host registers them.
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static List<GuiElement> drawn = new List<GuiElement>();
        public static List<string> log = new List<string>();

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<KeyValuePair<Object, float>> destroyAt = new List<KeyValuePair<Object, float>>();
        internal static string levelToLoad;
        static List<KeyValuePair<GameObject, Collider>> triggers = new List<KeyValuePair<GameObject, Collider>>();
        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }

        // The next frame's click, at a GUI point (origin top-left).
        public static void Click(float x, float y) { Input.click = new Vector2(x, y); }

        // Keeps the collider in the target's trigger during the next frame.
        public static void Trigger(GameObject target, Collider other)
        {
            triggers.Add(new KeyValuePair<GameObject, Collider>(target, other));
        }

        public static void Frame()
        {
            Time.deltaTime = step;
            Time.time += step;
            foreach (Behaviour b in Live())
                if (!b.started) { b.started = true; Send(b, "Start"); }
            foreach (KeyValuePair<GameObject, Collider> t in triggers)
                Broadcast(t.Key, "OnTriggerStay", t.Value);
            triggers.Clear();
            foreach (Behaviour b in Live()) if (b.started) Send(b, "Update");
            foreach (Behaviour b in Live()) if (b.started) Send(b, "LateUpdate");
            drawn.Clear();
            foreach (Behaviour b in Live()) if (b.started) Send(b, "OnGUI");
            Input.click = null;
            EndFrame();
        }

        // Runs the frames of that much game time.
        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - step / 2; t += step) Frame();
        }

        public static void Quit()
        {
            foreach (Behaviour b in Live()) Send(b, "OnApplicationQuit");
        }

        public static void Reset()
        {
            foreach (GameObject o in objects) o.destroyed = true;
            objects.Clear();
            destroyAt.Clear();
            triggers.Clear();
            scenes.Clear();
            drawn.Clear();
            log.Clear();
            levelToLoad = null;
            Application.loadedLevelName = null;
            Time.time = 0;
            Time.deltaTime = 0;
            Input.click = null;
            Input.multiTouchEnabled = false;
            GUI.skin = null;
            GUI.color = Color.white;
            SetScreen(1024, 768);
            PlayerPrefs.DeleteAll();
            IABAndroid.Reset();
        }

        static void EndFrame()
        {
            foreach (KeyValuePair<Object, float> d in destroyAt.ToArray())
            {
                if (Time.time < d.Value - step / 2) continue;
                destroyAt.Remove(d);
                DestroyNow(d.Key);
            }
            if (levelToLoad == null) return;
            string name = levelToLoad;
            levelToLoad = null;
            Action build;
            if (!scenes.TryGetValue(name, out build))
            {
                Debug.Log("Error: scene '" + name + "' is not in the build");
                return;
            }
            foreach (GameObject o in objects.ToArray())
                if (!o.kept) DestroyNow(o);
            Application.loadedLevelName = name;
            build();
        }

        static void DestroyNow(Object obj)
        {
            if (!obj) return;
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Send((Component)obj, "OnDisable");
                obj.destroyed = true;
                return;
            }
            foreach (Transform child in go.transform.children) DestroyNow(child.gameObject);
            foreach (Component c in go.components)
            {
                Send(c, "OnDisable");
                c.destroyed = true;
            }
            go.destroyed = true;
            objects.Remove(go);
        }

        // Enabled behaviours of live objects, in the order they were made.
        static List<Behaviour> Live()
        {
            List<Behaviour> live = new List<Behaviour>();
            foreach (GameObject o in objects.ToArray())
                foreach (Component c in o.components)
                    if (c is Behaviour && ((Behaviour)c).enabled && c) live.Add((Behaviour)c);
            return live;
        }

        internal static void Awake(Component c)
        {
            Send(c, "Awake");
            Send(c, "OnEnable");
        }

        internal static void Awake(GameObject go)
        {
            foreach (Component c in go.components) Awake(c);
            foreach (Transform child in go.transform.children) Awake(child.gameObject);
        }

        static void Broadcast(GameObject go, string message, object arg)
        {
            foreach (Component c in go.components.ToArray()) Send(c, message, arg);
        }

        // Sends a message, found by name, public or not, to a live and enabled behaviour.
        internal static void Send(Component c, string message, params object[] args)
        {
            Behaviour b = c as Behaviour;
            // Unlike Unity, this stub sends no message to a disabled behaviour, not even Awake or
            // OnTriggerStay. Unity calls Awake on a disabled script of an active object, and it
            // sends trigger events to disabled scripts as well.
            if (b == null || !b.enabled || !c || !c.gameObject) return;
            Type type = c.GetType();
            string key = type.FullName + "." + message + "/" + args.Length;
            MethodInfo m;
            if (!methods.TryGetValue(key, out m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                    foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (mi.Name == message && mi.GetParameters().Length == args.Length) { m = mi; break; }
                methods[key] = m;
            }
            if (m == null) return;
            try
            {
                m.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                // The engine logs a script's exception and goes on with the frame.
                Debug.Log("Exception: " + e.InnerException);
            }
        }

        internal static void Draw(string kind, Rect rect, string text)
        {
            drawn.Add(new GuiElement { kind = kind, rect = rect, text = text });
        }
    }

    public static class GUI
    {
        public static GUISkin skin;
        public static Color color = Color.white;

        public static void DrawTexture(Rect position, Texture2D image)
        {
            if (!image) { Debug.Log("Warning: DrawTexture was given no texture"); return; }
            Engine.Draw("DrawTexture", position, image.name);
        }

        public static void Label(Rect position, string text) { Engine.Draw("Label", position, text); }

        public static void Box(Rect position, string text) { Engine.Draw("Box", position, text); }

        // True when the frame's click lies in the button.
        public static bool Button(Rect position, string text)
        {
            Engine.Draw("Button", position, text);
            return Input.click.HasValue && position.Contains(Input.click.Value);
        }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1024;
        public static int height { get; internal set; } = 768;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    // Mouse only: at most one click a frame, no touches, no movement.
    public static class Input
    {
        internal static Vector2? click;

        public static bool multiTouchEnabled { get; set; }

        /// <summary>
        /// This is always an empty array, so no touch is ever seen. Unity lists the touches of the
        /// current frame on a touch screen.
        /// </summary>
        public static Touch[] touches { get { return new Touch[0]; } }

        public static bool GetMouseButtonDown(int button) { return button == 0 && click.HasValue; }

        // Screen space: origin bottom-left.
        public static Vector3 mousePosition
        {
            // With no click in the frame this gives zero. Unity gives the pointer's current
            // position in every frame.
            get { return click.HasValue ? new Vector3(click.Value.x, Screen.height - click.Value.y, 0) : Vector3.zero; }
        }

        /// <summary>
        /// The axis name is ignored and the result is always 0. Unity gives the axis's current
        /// value, and it throws an ArgumentException for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) { return 0; }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }

        // Takes effect at the end of the frame.
        public static void LoadLevel(string name) { Engine.levelToLoad = name; }
    }

    public static class Resources
    {
        static Dictionary<string, bool> found = new Dictionary<string, bool>();

        // A blank object named as the file Resources/<path>.<any extension> beside the program.
        public static Object Load(string path, Type systemTypeInstance)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Path.GetFileName(path);
            bool there;
            if (!found.TryGetValue(path, out there))
                found[path] = there = Directory.Exists(dir) && Directory.GetFiles(dir, file + ".*").Length > 0;
            if (!there) return null;
            Object asset = (Object)Activator.CreateInstance(systemTypeInstance);
            asset.name = file;
            return asset;
        }

        /// <summary>
        /// This does nothing here. Unity unloads the assets that nothing references any more and
        /// returns an AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        /// <summary>
        /// Unity keeps these values between runs in persistent storage. Here they last only until
        /// DeleteAll, Engine.Reset or the end of the process.
        /// </summary>
        static Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static bool HasKey(string key) { return prefs.ContainsKey(key); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { object v; return prefs.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static string GetString(string key) { object v; return prefs.TryGetValue(key, out v) && v is string ? (string)v : string.Empty; }
        public static void SetString(string key, string value) { prefs[key] = value; }
        public static void DeleteKey(string key) { prefs.Remove(key); }
        public static void DeleteAll() { prefs.Clear(); }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            string line = message == null ? "Null" : message.ToString();
            Engine.log.Add(line);
            Console.WriteLine(line);
        }
    }
}
