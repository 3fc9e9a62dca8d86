// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): only the
// members that the scripts in src/ call, plus the engine's own part that a host drives (Engine below).
// It is not the engine: nothing is rendered and there is no physics.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static GameObject Instantiate(GameObject original, Transform parent, bool worldPositionStays)
        {
            GameObject clone = new GameObject(original.name + "(Clone)");
            clone.transform.parent = parent;
            clone.transform.localScale = original.transform.localScale;
            if (worldPositionStays)
                clone.transform.position = original.transform.position;
            else
                clone.transform.localPosition = original.transform.localPosition;
            return clone;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        public void Invoke(string methodName, float time)
        {
            Engine.Schedule(this, methodName, time);
        }
    }

    public class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();
        public Transform transform { get; } = new Transform();
        public bool activeSelf { get; private set; } = true;

        /// <summary>A new object belongs to the running scene, as in the engine.</summary>
        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            Engine.Objects.Add(this);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
                if (component is T found)
                    return found;
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component component in components)
                if (component is T match)
                    found.Add(match);
            return found.ToArray();
        }

        /// <summary>Adds the component without waking it: the host sends Awake.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>The first active object of the scene with that name, or null.</summary>
        public static GameObject Find(string name)
        {
            return Engine.Objects.Find(o => o.activeSelf && o.name == name);
        }
    }

    /// <summary>Positions only: a child's world position is its parent's plus its local position.</summary>
    public class Transform
    {
        public Transform parent;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        /// <summary>The direction the object faces, set by LookAt.</summary>
        public Vector3 forward { get; private set; } = new Vector3(0, 0, 1);

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 to = worldPosition - position;
            float length = (float)Math.Sqrt(to.x * to.x + to.y * to.y + to.z * to.z);
            if (length > 0)
                forward = to * (1f / length);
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

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Deg2Rad = PI / 180f;

        public static float Sin(float f) { return (float)Math.Sin(f); }
        public static float Cos(float f) { return (float)Math.Cos(f); }
        public static float Floor(float f) { return (float)Math.Floor(f); }
        public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Random
    {
        private static readonly System.Random source = new System.Random();

        /// <summary>A number in [0, 1).</summary>
        public static float value { get { return (float)source.NextDouble(); } }

        /// <summary>An int from min up to max, max excluded.</summary>
        public static int Range(int min, int max) { return source.Next(min, max); }
    }

    public enum KeyCode { Alpha1 = 49, Alpha2 = 50, Alpha3 = 51 }

    public static class Input
    {
        public static bool GetKey(KeyCode key) { return Engine.HeldKeys.Contains(key); }
        public static bool GetMouseButton(int button) { return Engine.HeldMouseButtons.Contains(button); }
    }

    public static class Screen
    {
        public static bool lockCursor;
    }

    public class Collider : Component
    {
    }

    public class Animator : Component
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool value) && value; }
    }

    public class TrailRenderer : Component
    {
        public float time;
    }

    public static class Resources
    {
        /// <summary>The prefabs' art is not in the project: a blank placeholder named after the path,
        /// held as an asset outside the scene.</summary>
        public static T Load<T>(string path) where T : Object
        {
            GameObject placeholder = new GameObject(path);
            Engine.Objects.Remove(placeholder);
            return placeholder as T;
        }
    }

    public static class Application
    {
        public static void OpenURL(string url) { Engine.OpenedURL = url; }
        public static void Quit() { Engine.QuitRequested = true; }
    }

    /// <summary>
    /// The engine's own part that a host drives: the scene's objects, messages sent by name,
    /// frames, pending Invoke calls, held input, and what the scripts asked of the engine.
    /// </summary>
    public static class Engine
    {
        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static readonly HashSet<KeyCode> HeldKeys = new HashSet<KeyCode>();
        public static readonly HashSet<int> HeldMouseButtons = new HashSet<int>();
        public static string OpenedURL, LoadedScene;
        public static bool QuitRequested;
        private static readonly List<(MonoBehaviour target, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        private static double clock;

        /// <summary>Empties the scene and the engine's state, as before a scene loads.</summary>
        public static void Reset()
        {
            Objects.Clear();
            HeldKeys.Clear();
            HeldMouseButtons.Clear();
            invokes.Clear();
            OpenedURL = LoadedScene = null;
            QuitRequested = Screen.lockCursor = false;
            clock = 0;
            Time.time = Time.deltaTime = 0;
        }

        /// <summary>Calls the method of that name, private ones too, on every behaviour of every
        /// active object.</summary>
        public static void SendMessage(string methodName, params object[] args)
        {
            foreach (GameObject o in Objects.ToArray())
                if (o.activeSelf)
                    foreach (MonoBehaviour behaviour in o.GetComponents<MonoBehaviour>())
                        Call(behaviour, methodName, args);
        }

        /// <summary>Advances the time, sends Update, then runs the Invoke calls that are due.</summary>
        public static void Frame(float deltaTime)
        {
            clock += deltaTime;
            Time.time = (float)clock;
            Time.deltaTime = deltaTime;
            SendMessage("Update");
            foreach (var call in invokes.FindAll(c => c.due <= clock))
            {
                invokes.Remove(call);
                Call(call.target, call.method, new object[0]);
            }
        }

        internal static void Schedule(MonoBehaviour target, string method, float delay)
        {
            invokes.Add((target, method, clock + delay));
        }

        private static void Call(MonoBehaviour target, string methodName, object[] args)
        {
            MethodInfo method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null && method.GetParameters().Length == args.Length)
                method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Slider : Component
    {
        public float value;
    }

    public class Button : Component
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Engine.LoadedScene = sceneName;
        }
    }
}
