// A plain stand-in for the Unity 4 engine, not Unity itself: the frame loop, scene loading, input,
// time, PlayerPrefs and the Application calls that the game's scripts make, done simply enough to
// run them from a console host. Engine is the host's side; the rest keeps Unity's names.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The host's side of the engine: it registers the scene builder, loads scenes, runs frames and
    /// feeds the input.
    /// </summary>
    public static class Engine
    {
        /// <summary>Builds the scene of a build index; the host registers it.</summary>
        public static Action<int> sceneBuilder;

        /// <summary>What Application.OpenURL opened, and whether Application.Quit was called.</summary>
        public static readonly List<string> openedURLs = new List<string>();
        public static bool quit;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static int pendingLevel = -1;
        static readonly List<Routine> routines = new List<Routine>();
        static bool pointerDown;
        static HashSet<KeyCode> nextKeys = new HashSet<KeyCode>();

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double resumeAt;
        }

        /// <summary>A new run: no objects, no PlayerPrefs, no input, frame 0 on Android.</summary>
        public static void Reset()
        {
            foreach (GameObject obj in objects.ToArray())
            {
                Destroy(obj);
            }
            routines.Clear();
            PlayerPrefs.values.Clear();
            openedURLs.Clear();
            quit = false;
            pendingLevel = -1;
            pointerDown = false;
            nextKeys.Clear();
            Input.down = Input.wasDown = false;
            Input.acceleration = new Vector3(0, 0, 0);
            Application.platform = RuntimePlatform.Android;
            Time.frameCount = Time.levelFrame = 0;
        }

        /// <summary>Destroys every object that is not kept across loads and builds scene n.</summary>
        public static void Load(int level)
        {
            foreach (GameObject obj in objects.ToArray())
            {
                if (!obj.persistent)
                {
                    Destroy(obj);
                }
            }
            Application.loadedLevel = level;
            Time.levelFrame = Time.frameCount;
            sceneBuilder(level);
            Debug.Log("Level " + level + " loaded");
        }

        /// <summary>
        /// One frame: Start on new scripts, Update on the active ones, the coroutines that are due,
        /// then a level that Application.LoadLevel asked for.
        /// </summary>
        public static void Frame()
        {
            Time.frameCount++;
            Input.Next(pointerDown, nextKeys);
            nextKeys = new HashSet<KeyCode>();
            List<MonoBehaviour> scripts = objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour script in scripts)
            {
                if (!script.started && script.alive)
                {
                    script.started = true;
                    Call(script, "Start", null);
                }
            }
            foreach (MonoBehaviour script in scripts)
            {
                if (script.started && script.alive)
                {
                    Call(script, "Update", null);
                }
            }
            foreach (Routine routine in routines.ToArray())
            {
                if (Time.now >= routine.resumeAt - 1e-6)
                {
                    routines.Remove(routine);
                    if (routine.owner.alive)
                    {
                        Step(routine);
                    }
                }
            }
            if (pendingLevel >= 0)
            {
                int level = pendingLevel;
                pendingLevel = -1;
                Load(level);
            }
        }

        /// <summary>The pointer goes down at a screen point, from the next frame on.</summary>
        public static void Press(Vector2 point)
        {
            Input.point = point;
            pointerDown = true;
        }

        /// <summary>The pointer comes up at a screen point on the next frame.</summary>
        public static void Release(Vector2 point)
        {
            Input.point = point;
            pointerDown = false;
        }

        /// <summary>The key is held for the next frame.</summary>
        public static void Hold(KeyCode key)
        {
            nextKeys.Add(key);
        }

        /// <summary>The object of that name, active or not.</summary>
        public static GameObject Find(string name)
        {
            return objects.FirstOrDefault(o => o.name == name);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Step(new Routine { owner = owner, body = body });
        }

        static void Step(Routine routine)
        {
            if (routine.body.MoveNext())
            {
                WaitForSeconds wait = routine.body.Current as WaitForSeconds;
                routine.resumeAt = Time.now + (wait != null ? wait.seconds : Time.deltaTime);
                routines.Add(routine);
            }
        }

        /// <summary>Calls a method of that name, private ones too; false when there is none.</summary>
        internal static bool Call(Component target, string method, object value)
        {
            MethodInfo info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info == null)
            {
                return false;
            }
            object[] args = info.GetParameters().Length == 0 ? null : new[] { value };
            info.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            return true;
        }

        internal static void Destroy(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject gameObject)
            {
                foreach (Transform child in gameObject.transform.children.ToArray())
                {
                    Destroy(child.gameObject);
                }
                gameObject.transform.parent = null;
                objects.Remove(gameObject);
                foreach (Component component in gameObject.components)
                {
                    component.destroyed = true;
                }
            }
            else if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
            }
        }
    }

    public enum RuntimePlatform { OSXEditor, WindowsEditor, IPhonePlayer, Android }

    public enum KeyCode { Escape = 27 }

    public enum TouchPhase { Began, Moved, Stationary, Ended }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Application
    {
        /// <summary>Set by the host; the game's target to begin with.</summary>
        public static RuntimePlatform platform = RuntimePlatform.Android;

        public static int loadedLevel { get; internal set; }

        /// <summary>The level loads at the end of the frame.</summary>
        public static void LoadLevel(int index)
        {
            Engine.pendingLevel = index;
        }

        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL " + url);
            Engine.openedURLs.Add(url);
        }

        public static void Quit()
        {
            Debug.Log("Quit");
            Engine.quit = true;
        }
    }

    public static class Time
    {
        internal static int frameCount, levelFrame;

        internal static double now
        {
            get { return frameCount * 0.02; }
        }

        public static float deltaTime
        {
            get { return 0.02f; }
        }

        public static float timeSinceLevelLoad
        {
            get { return (frameCount - levelFrame) * 0.02f; }
        }
    }

    /// <summary>
    /// One pointer: the mouse's button 0 on OSXEditor and WindowsEditor, one touch elsewhere.
    /// </summary>
    public static class Input
    {
        /// <summary>The device's tilt; the host sets it.</summary>
        public static Vector3 acceleration;

        internal static Vector2 point;
        internal static bool down, wasDown;
        static HashSet<KeyCode> keys = new HashSet<KeyCode>();

        internal static void Next(bool pointerDown, HashSet<KeyCode> heldKeys)
        {
            wasDown = down;
            down = pointerDown;
            keys = heldKeys;
        }

        static bool mouse
        {
            get { return Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor; }
        }

        public static Vector3 mousePosition
        {
            get { return point; }
        }

        public static int touchCount
        {
            get { return !mouse && (down || wasDown) ? 1 : 0; }
        }

        public static Touch GetTouch(int index)
        {
            return new Touch { position = point, phase = !down ? TouchPhase.Ended : wasDown ? TouchPhase.Stationary : TouchPhase.Began };
        }

        public static bool GetMouseButton(int button)
        {
            return mouse && button == 0 && down;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return mouse && button == 0 && down && !wasDown;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return mouse && button == 0 && !down && wasDown;
        }

        public static bool GetKey(KeyCode key)
        {
            return keys.Contains(key);
        }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            object value;
            return values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static string GetString(string key)
        {
            object value;
            return values.TryGetValue(key, out value) ? value as string : "";
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WWW
    {
        /// <summary>Escapes as a form does, a space as '+'.</summary>
        public static string EscapeURL(string s)
        {
            return System.Net.WebUtility.UrlEncode(s);
        }
    }

    public static class Resources
    {
        /// <summary>No art ships: a blank placeholder of the asked type.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset = (Object)Activator.CreateInstance(systemTypeInstance);
            asset.name = path;
            return asset;
        }
    }
}
