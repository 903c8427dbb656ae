// Stand-in for the Unity engine (UnityEngine and UnityEngine.SceneManagement): only the members the game's
// scripts call, plus the few a host needs to build a scene and step its player loop. Sound, URLs and the
// device are lines on standard output; no art is shipped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static T FindObjectOfType<T>() where T : Object
        {
            return PlayerLoop.objects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
        }
    }

    public class GameObject : Object
    {
        private List<Component> components = new List<Component>();
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            PlayerLoop.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.name = name;
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour)
            {
                PlayerLoop.Add((MonoBehaviour)component);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 localEulerAngles;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine)
        {
            PlayerLoop.StartCoroutine(routine);
        }
    }

    // The engine's frame loop, stepped by the host: Awake, Start, Update, then the coroutines that are due.
    public static class PlayerLoop
    {
        internal static List<GameObject> objects = new List<GameObject>();
        private static List<Script> scripts = new List<Script>();
        private static List<KeyValuePair<float, IEnumerator>> routines = new List<KeyValuePair<float, IEnumerator>>();
        private static int frameCount;

        private class Script
        {
            public MonoBehaviour behaviour;
            public Action awake, start, update;
        }

        // Empties the scene, as a new run of the game starts with none.
        public static void Clear()
        {
            objects.Clear();
            scripts.Clear();
            routines.Clear();
            frameCount = 0;
            Time.time = 0;
        }

        internal static void Add(MonoBehaviour behaviour)
        {
            scripts.Add(new Script { behaviour = behaviour, awake = Find(behaviour, "Awake"), start = Find(behaviour, "Start"), update = Find(behaviour, "Update") });
        }

        // Unity calls these by name, private ones and those of a base class too.
        private static Action Find(MonoBehaviour behaviour, string method)
        {
            for (Type type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                MethodInfo info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (info != null)
                {
                    return (Action)Delegate.CreateDelegate(typeof(Action), behaviour, info);
                }
            }
            return null;
        }

        internal static void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                // Every yield is cast to WaitForSeconds, unlike Unity, which also accepts null and
                // other yield instructions; a routine that yields null here fails.
                routines.Add(new KeyValuePair<float, IEnumerator>(Time.time + ((WaitForSeconds)routine.Current).seconds, routine));
            }
        }

        public static void Step()
        {
            Input.NextFrame();
            Script[] now = scripts.ToArray();
            foreach (Script script in now.Where(s => s.awake != null))
            {
                script.awake();
                script.awake = null;
            }
            foreach (Script script in now.Where(s => s.start != null))
            {
                script.start();
                script.start = null;
            }
            foreach (Script script in now.Where(s => s.update != null && s.behaviour.enabled))
            {
                script.update();
            }
            foreach (KeyValuePair<float, IEnumerator> routine in routines.ToArray().Where(r => r.Key <= Time.time))
            {
                routines.Remove(routine);
                StartCoroutine(routine.Value);
            }
            Time.time = ++frameCount * Time.deltaTime;
        }

        public static void Run(float seconds)
        {
            for (int i = Mathf.FloorToInt(seconds / Time.deltaTime + 0.5f); i > 0; i--)
            {
                Step();
            }
        }
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        /// <summary>
        /// A fixed 1/60 second, unlike Unity, where deltaTime is measured each frame; Time.time
        /// only advances when Step runs.
        /// </summary>
        public static readonly float deltaTime = 1f / 60;
    }

    public enum KeyCode
    {
        DownArrow = 274
    }

    public static class Input
    {
        private static HashSet<KeyCode> released = new HashSet<KeyCode>();
        private static HashSet<KeyCode> up = new HashSet<KeyCode>();

        public static bool GetKeyUp(KeyCode key)
        {
            return up.Contains(key);
        }

        // The host lets go of a key: it is up in the next frame.
        public static void Release(KeyCode key)
        {
            released.Add(key);
        }

        internal static void NextFrame()
        {
            up = released;
            released = new HashSet<KeyCode>();
        }
    }

    // Keeps its values in a text file, a line a key, that the host names.
    public static class PlayerPrefs
    {
        private static string path;
        private static Dictionary<string, string> values;

        // The host names the file; it is read at the next use.
        public static void UseFile(string file)
        {
            path = file;
            values = null;
        }

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return int.TryParse(Get(key), out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            SetString(key, "" + value);
        }

        public static string GetString(string key, string defaultValue)
        {
            return Get(key) ?? defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Get(key);
            values[key] = value;
            // The whole file is rewritten on every Set, unlike Unity, which writes PlayerPrefs to
            // disk on Save or at quit.
            File.WriteAllLines(path, values.Select(v => v.Key + "=" + v.Value));
        }

        private static string Get(string key)
        {
            if (values == null)
            {
                values = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=', 2)).ToDictionary(v => v[0], v => v[1]) : new Dictionary<string, string>();
            }
            string value;
            return values.TryGetValue(key, out value) ? value : null;
        }
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        // Max is excluded.
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }

        public static void InitState(int seed)
        {
            random = new System.Random(seed);
        }
    }

    public static class Mathf
    {
        public static float Sin(float f)
        {
            return (float)Math.Sin(f);
        }

        public static float Cos(float f)
        {
            return (float)Math.Cos(f);
        }

        public static int FloorToInt(float f)
        {
            return (int)Math.Floor(f);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public static class Resources
    {
        // No art is shipped: a blank placeholder named after the picture.
        public static Object Load(string path, Type systemTypeInstance)
        {
            // Always returns a new blank object of the asked type, never null, unlike Unity, which
            // gives null for a path that is not there.
            Object placeholder = (Object)Activator.CreateInstance(systemTypeInstance);
            placeholder.name = Path.GetFileName(path);
            return placeholder;
        }
    }

    public class Sprite : Object
    {
    }

    public static class Screen
    {
        public static int width, height;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize;

        public static Camera main
        {
            // Returns the first Camera component created, with no check of tag or enabled, unlike
            // Unity, which looks for an enabled camera tagged MainCamera.
            get { return FindObjectOfType<Camera>(); }
        }
    }

    public class Canvas : Behaviour
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine(name + " plays " + clip.name);
        }

        public void Stop()
        {
            Console.WriteLine(name + " stops");
        }
    }

    public static class Application
    {
        public static void OpenURL(string url)
        {
            Console.WriteLine("opens " + url);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    // Only named by `using` lines; nothing in it is called.
    public static class SceneManager
    {
    }
}
