// Stand-in for the Unity engine: only what the game's scripts, the start and the tests call.
// It runs the scene's objects frame by frame and prints what a player would see or hear.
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

        /// <summary>
        /// This is only a null check; in Unity a destroyed object also tests false.
        /// </summary>
        public static implicit operator bool(Object o) => (object)o != null;
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool awoken, started;

        public Transform transform => gameObject.transform;

        internal void Call(string method, object value = null)
        {
            var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
        }

        internal void Enable()
        {
            if (!awoken) { awoken = true; Call("Awake"); }
            Call("OnEnable");
        }
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine) => Engine.Step(routine);

        public static void print(object message) => Debug.Log(message);
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new();
        internal readonly List<Component> components = new();
        public string tag = "Untagged";
        public Transform transform = new();
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name) { this.name = name; all.Add(this); }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Hiding calls no OnDisable here, unlike Unity. Showing runs Awake and OnEnable only once
        /// play has begun, and each change prints a line.
        /// </summary>
        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            if (!Engine.playing) return;
            Console.WriteLine((value ? "show " : "hide ") + name);
            if (value) foreach (var c in components) c.Enable();
        }

        /// <summary>
        /// A message that no component handles is silently ignored here, while Unity by default
        /// logs an error for a missing receiver.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var c in components.ToArray()) c.Call(methodName, value);
        }

        public static GameObject Find(string name) => all.FirstOrDefault(g => g.activeSelf && g.name == name);

        public static GameObject FindGameObjectWithTag(string tag) => all.FirstOrDefault(g => g.activeSelf && g.tag == tag);
    }

    public static class Engine
    {
        internal static bool playing;
        static float clock;
        static readonly List<(IEnumerator routine, float at)> waiting = new();

        public static void Clear()
        {
            GameObject.all.Clear();
            waiting.Clear();
            playing = false;
            clock = 0;
            Time.timeScale = 1;
        }

        public static void Play()
        {
            playing = true;
            foreach (var g in GameObject.all.Where(g => g.activeSelf)) foreach (var c in g.components) c.Enable();
        }

        public static void Run(float seconds)
        {
            for (int frame = 0; frame < Math.Round(seconds * 60); frame++)
            {
                // Every frame lasts a fixed sixtieth of a second times timeScale, whereas Unity
                // measures real frame time.
                Time.deltaTime = Time.timeScale / 60;
                clock += Time.deltaTime;
                foreach (var g in GameObject.all.ToArray())
                    foreach (var c in g.components.ToArray())
                    {
                        if (!g.activeSelf) break;
                        if (!c.started) { c.started = true; c.Call("Start"); }
                        c.Call("Update");
                    }
                foreach (var w in waiting.ToArray())
                    if (w.at <= clock) { waiting.Remove(w); Step(w.routine); }
            }
        }

        internal static void Step(IEnumerator routine)
        {
            // Any yield other than WaitForSeconds waits no time here. A coroutine started during
            // an Update therefore resumes in that same frame, while Unity waits for the next
            // frame.
            if (routine.MoveNext()) waiting.Add((routine, clock + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Camera : Component
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class Transform { public Vector3 position; }

    public struct Vector3 { public float x, y, z; }

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color white => new(1, 1, 1, 1);
        public static Color grey => new(0.5f, 0.5f, 0.5f, 1);
    }

    public class AudioClip : Object { }

    public static class AudioSource
    {
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Console.WriteLine("sound " + clip.name);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Time
    {
        public static float timeScale = 1, deltaTime;
    }

    public static class Mathf
    {
        public static float MoveTowards(float current, float target, float maxDelta) =>
            Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
    }

    public static class Application
    {
        /// <summary>
        /// Prints the scene name and loads nothing, unlike Unity, which replaces the scene;
        /// SceneManager.LoadScene below behaves the same way.
        /// </summary>
        public static void LoadLevel(string name) => Console.WriteLine("scene " + name);
    }

    public static class PlayerPrefs
    {
        const string Path = "PlayerPrefs.txt";
        static readonly Dictionary<string, string> prefs = File.Exists(Path)
            ? File.ReadAllLines(Path).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1]) : new();

        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static string GetString(string key) => prefs.GetValueOrDefault(key, "");
        public static int GetInt(string key, int defaultValue) => HasKey(key) ? int.Parse(prefs[key]) : defaultValue;
        public static void SetInt(string key, int value) => SetString(key, value.ToString());
        public static void SetString(string key, string value) { prefs[key] = value; Save(); }
        public static void DeleteAll() { prefs.Clear(); Save(); }
        static void Save() => File.WriteAllLines(Path, prefs.Select(p => p.Key + "\t" + p.Value));
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Console.WriteLine("scene " + sceneName);
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        float fill = 1;
        public Color color = Color.white;

        public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0, 1); }
    }

    public class Text : MonoBehaviour { public string text = ""; }

    public class Button : MonoBehaviour { public bool interactable = true; }
}
