// Stand-in for the Unity engine (UnityEngine): plain classes with only the members the scripts call,
// plus what the player (Player.cs) needs to run them. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        public GameObject parent;
        public readonly List<GameObject> children = new List<GameObject>();
        public readonly List<Component> components = new List<Component>();

        /// <summary>
        /// The second argument is the parent here; Unity's GameObject constructor takes component
        /// types there and parents through transform.
        /// </summary>
        public GameObject(string name, GameObject parent = null)
        {
            this.name = name;
            this.parent = parent;
            parent?.children.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy => activeSelf && (parent == null || parent.activeInHierarchy);

        public GameObject gameObject => this;

        /// <summary>
        /// Only sets the flag; Unity would also send OnEnable or OnDisable to the object's scripts.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        /// <summary>
        /// Runs neither Awake nor OnEnable, as Unity would; the new script is first called by a
        /// later Player frame, with Start.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return null;
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
    }

    public class MonoBehaviour : Component
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(routine);
            coroutine.Step();
            if (!coroutine.done)
            {
                Coroutine.running.Add(coroutine);
            }
            return coroutine;
        }
    }

    // A coroutine resumes once a frame, after the Updates; a nested coroutine holds it until that one ends.
    public class Coroutine
    {
        internal static readonly List<Coroutine> running = new List<Coroutine>();
        internal bool done;
        private readonly IEnumerator routine;
        private int steppedFrame = -1;

        internal Coroutine(IEnumerator routine)
        {
            this.routine = routine;
        }

        internal void Step()
        {
            if (steppedFrame == Time.frameCount || (routine.Current is Coroutine inner && !inner.done))
            {
                return;
            }
            steppedFrame = Time.frameCount;
            try
            {
                done = !routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                done = true;
            }
        }
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
    }

    public class Animator : Component
    {
        internal readonly HashSet<string> triggers = new HashSet<string>();

        /// <summary>
        /// Only records the name, with no state machine behind it; in Unity a transition consumes
        /// the trigger, while here it stays until ResetTrigger.
        /// </summary>
        public void SetTrigger(string name)
        {
            triggers.Add(name);
        }

        public void ResetTrigger(string name)
        {
            triggers.Remove(name);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message ?? "Null");
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message ?? "Null");
        }

        internal static void LogException(Exception e)
        {
            if (e is TargetInvocationException)
            {
                e = e.InnerException;
            }
            LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        internal static int frameCount;
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Math.Clamp(t, 0f, 1f);
        }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive)
        {
            return maxExclusive <= minInclusive ? minInclusive : random.Next(minInclusive, maxExclusive);
        }
    }

    public static class Application
    {
        // Player Settings' version: the <Version> of the scripts' project (Assembly-CSharp).
        public static string version => Assembly.Load("Assembly-CSharp").GetCustomAttribute<AssemblyInformationalVersionAttribute>().InformationalVersion;

        public static void OpenURL(string url)
        {
            // Prints the address where Unity would open it.
            Console.WriteLine("Opening URL: " + url);
        }
    }

    // Kept as Unity keeps them: typed, and in a file (JSON) that outlives the program.
    // Its path is the environment variable UNITY_PLAYERPREFS, by default PlayerPrefs.json in the working directory.
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> prefs = new Dictionary<string, object>();

        private static string path => Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") ?? "PlayerPrefs.json";

        internal static void Load()
        {
            prefs = new Dictionary<string, object>();
            if (!File.Exists(path))
            {
                return;
            }
            foreach (KeyValuePair<string, JsonElement> pref in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path)))
            {
                prefs[pref.Key] = pref.Value.ValueKind == JsonValueKind.Number ? pref.Value.GetInt32() : pref.Value.GetString();
            }
        }

        public static void Save()
        {
            File.WriteAllText(path, JsonSerializer.Serialize(prefs));
        }

        public static int GetInt(string key)
        {
            return prefs.TryGetValue(key, out object value) && value is int i ? i : 0;
        }

        public static string GetString(string key)
        {
            return prefs.TryGetValue(key, out object value) && value is string s ? s : "";
        }

        public static void SetInt(string key, int value)
        {
            prefs[key] = value;
        }

        public static void SetString(string key, string value)
        {
            prefs[key] = value;
        }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
        }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
        }

        public void AddField(string fieldName, int i)
        {
            AddField(fieldName, i.ToString());
        }
    }
}
