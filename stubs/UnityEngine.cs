// Stand-in for the Unity engine (UnityEngine), which can't be had here: only the members the game's
// scripts call, plus Host, which does the engine's frame loop for the program that hosts them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();

        /// <summary>The live components of that type on active objects.</summary>
        public static Object[] FindObjectsOfType(Type type) =>
            Host.components.Where(c => type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy).ToArray();

        /// <summary>Nothing to do: there are no scene loads here.</summary>
        public static void DontDestroyOnLoad(Object target) { }
    }

    public class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
        }

        public void SetActive(bool value) => activeSelf = value;

        /// <summary>Adds the component and calls its Awake at once.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            Host.components.Add(component);
            (component as MonoBehaviour)?.Call("Awake");
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        private void Attach(Component component)
        {
            component.name = name;
            component.gameObject = this;
            components.Add(component);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Transform : Component
    {
        private readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localScale = Vector3.one;

        public void SetParent(Transform newParent)
        {
            parent = newParent;
            newParent.children.Add(this);
        }

        /// <summary>The child of that name, or a descendant by a path of names joined by '/'; null if none.</summary>
        public Transform Find(string path)
        {
            Transform found = this;
            foreach (string part in path.Split('/'))
            {
                found = found?.children.FirstOrDefault(c => c.gameObject.name == part);
            }
            return found;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal object Call(string method) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);

        public void StartCoroutine(IEnumerator routine) => Host.Start(this, null, routine);

        public void StartCoroutine(string methodName) => Host.Start(this, methodName, (IEnumerator)Call(methodName));

        public void StopCoroutine(string methodName) => Host.routines.RemoveAll(r => r.owner == this && r.name == methodName);
    }

    /// <summary>Resumes the coroutine once that much game time has passed.</summary>
    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        public static float time => (float)Host.now;
    }

    /// <summary>The engine's part: the live components, running coroutines and the frame loop.</summary>
    public static class Host
    {
        internal class Routine { public MonoBehaviour owner; public string name; public IEnumerator steps; public double wakeAt; }

        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static double now;

        /// <summary>One frame: moves Time on, calls Update on active, enabled scripts, resumes due coroutines, steps tweens.</summary>
        public static void Frame(float seconds)
        {
            now += seconds;
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
            {
                if (script.enabled && script.gameObject.activeInHierarchy)
                {
                    script.Call("Update");
                }
            }
            foreach (Routine routine in routines.ToList())
            {
                // A small margin, so waits summed from 1/60 s frames end on the frame they should.
                if (routines.Contains(routine) && routine.wakeAt <= now + 1e-6)
                {
                    Resume(routine);
                }
            }
            DG.Tweening.DOTween.Step(seconds);
        }

        /// <summary>Drops every object, coroutine and tween, for a new scene.</summary>
        public static void Clear()
        {
            components.Clear();
            routines.Clear();
            DG.Tweening.DOTween.tweens.Clear();
        }

        internal static void Start(MonoBehaviour owner, string name, IEnumerator steps)
        {
            Routine routine = new Routine { owner = owner, name = name, steps = steps };
            routines.Add(routine);
            Resume(routine);
        }

        private static void Resume(Routine routine)
        {
            if (!routine.steps.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            routine.wakeAt = now + ((routine.steps.Current as WaitForSeconds)?.seconds ?? 0);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>A float from min to max, both included.</summary>
        public static float Range(float min, float max) => min + random.Next(0x1000001) / (float)0x1000000 * (max - min);

        /// <summary>An int from min up to, but not including, max.</summary>
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;
        public HeaderAttribute(string header) => this.header = header;
    }

    public static class Application
    {
        /// <summary>Raised by Quit; the host ends the program on it.</summary>
        public static event Action quitting;
        public static void Quit() => quitting?.Invoke();
    }

    /// <summary>Saved values, read once from a text file of key=value lines.</summary>
    public static class PlayerPrefs
    {
        private const string FilePath = "PlayerPrefs.txt";
        private static Dictionary<string, string> saved;

        public static int GetInt(string key, int defaultValue) =>
            Read(key) is string value ? int.Parse(value, CultureInfo.InvariantCulture) : defaultValue;

        public static float GetFloat(string key, float defaultValue) =>
            Read(key) is string value ? float.Parse(value, CultureInfo.InvariantCulture) : defaultValue;

        private static string Read(string key)
        {
            if (saved == null)
            {
                saved = new Dictionary<string, string>();
                foreach (string[] pair in File.Exists(FilePath) ? File.ReadLines(FilePath).Select(line => line.Split('=', 2)) : new string[0][])
                {
                    if (pair.Length == 2)
                    {
                        saved[pair[0].Trim()] = pair[1].Trim();
                    }
                }
            }
            return saved.GetValueOrDefault(key);
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) => this.name = name;
    }

    public class AudioSource : Behaviour
    {
        /// <summary>No speaker here: says what it plays and how loud.</summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) =>
            Console.WriteLine("AudioSource plays " + clip.name + " at volume " + volumeScale.ToString(CultureInfo.InvariantCulture));
    }
}
