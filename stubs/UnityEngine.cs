// Stand-in of the Unity engine, not the engine itself: only the types and members that the game's
// scripts call, with a small frame loop (Engine) that does what the engine's player loop does for
// them. The host (tests, example) builds the objects a scene would hold, then runs frames and
// passes on the mouse and keys. Screen and world points are one to one; only 2D bounds matter.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object other ? this == other : o == null && destroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static void Destroy(Object obj)
        {
            // Destroy takes effect at once here: the object and its components read as null and
            // leave the object list before the call returns. Unity delays destruction until after
            // the current Update loop.
            if (obj is GameObject go) Engine.DestroyObject(go);
            else if (obj is Component c && !c.destroyed) { c.destroyed = true; c.gameObject.components.Remove(c); }
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
            go.transform.root.gameObject.keptOnLoad = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keptOnLoad;
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy { get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Awake and OnEnable wait for the next Engine.Frame here. Unity calls Awake, and
            // OnEnable if the component is enabled, inside AddComponent when the object is active.
            T c = new T { gameObject = this };
            components.Add(c);
            foreach (RequireComponent r in typeof(T).GetCustomAttributes<RequireComponent>(true))
                if (components.All(k => !r.type.IsInstanceOfType(k)))
                {
                    Component req = (Component)Activator.CreateInstance(r.type);
                    req.gameObject = this;
                    components.Add(req);
                }
            return c;
        }

        public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

        public void SetActive(bool value)
        {
            if (value == activeSelf) return;
            List<Behaviour> before = Engine.Running(this);
            activeSelf = value;
            List<Behaviour> after = Engine.Running(this);
            foreach (Behaviour b in before.Except(after)) Engine.Call(b, "OnDisable");
            foreach (Behaviour b in after.Except(before)) Engine.Call(b, "OnEnable");
        }

        public void SetActiveRecursively(bool state)
        {
            foreach (Transform child in transform.children.ToList()) child.gameObject.SetActiveRecursively(state);
            SetActive(state);
        }

        // Calls the method on every script of the object, as the engine's SendMessage does.
        public void SendMessage(string methodName)
        {
            bool received = false;
            if (activeInHierarchy)
                foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
                    received |= Engine.Call(b, methodName);
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool awoken;
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (value == isEnabled) return;
                isEnabled = value;
                if (awoken && gameObject.activeInHierarchy) Engine.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) { Engine.Resume(new Engine.Routine { owner = this, steps = routine }); }
        public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Time.time + time }); }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Time.time + time, repeat = repeatRate });
        }
        public void CancelInvoke() { Engine.invokes.RemoveAll(i => i.owner == this); }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion localRotation = Quaternion.Euler(0, 0, 0);

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }
        public Transform root { get { return parent == null ? this : parent.root; } }
        public Transform GetChild(int index) { return children[index]; }

        // World values: the parent's position plus localPosition, the scales multiplied, the
        // turns about z added.
        public Vector3 position
        {
            // Only the parent's position is added here. Unlike Unity, a parent's scale and
            // rotation neither move nor turn a child's world position, and the setter ignores them
            // in the same way.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }
        public Vector3 lossyScale
        {
            get { Vector3 s = parent == null ? new Vector3(1, 1, 1) : parent.lossyScale; return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z); }
        }
        public Quaternion rotation
        {
            get { return parent == null ? localRotation : Quaternion.Euler(0, 0, parent.rotation.eulerAngles.z + localRotation.eulerAngles.z); }
            set { localRotation = parent == null ? value : Quaternion.Euler(0, 0, value.eulerAngles.z - parent.rotation.eulerAngles.z); }
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0f) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 d = target - current;
            float m = d.magnitude;
            return m <= maxDistanceDelta || m == 0f ? target : current + d * (maxDistanceDelta / m);
        }
    }

    // Turns about z only, which is all the game does.
    public struct Quaternion
    {
        public float x, y, z, w;
        public static Quaternion Euler(float x, float y, float z)
        {
            double half = z * Math.PI / 360.0;
            return new Quaternion { z = (float)Math.Sin(half), w = (float)Math.Cos(half) };
        }
        public Vector3 eulerAngles
        {
            get { float a = (float)(Math.Atan2(z, w) * 360.0 / Math.PI); return new Vector3(0, 0, a < 0 ? a + 360f : a); }
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
        public bool Intersects(Bounds o)
        {
            return Math.Abs(center.x - o.center.x) <= (size.x + o.size.x) / 2 && Math.Abs(center.y - o.center.y) <= (size.y + o.size.y) / 2;
        }
        internal bool Contains(float px, float py) { return Intersects(new Bounds(new Vector3(px, py), new Vector3(0, 0))); }
    }

    public class BoxCollider : Behaviour
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public Bounds bounds
        {
            get { Vector3 s = transform.lossyScale; return new Bounds(transform.position, new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), size.z)); }
        }
    }

    public class MeshRenderer : Behaviour { }
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool playOnAwake = true;
        public bool isPlaying;
        public int timesPlayed;
        /// <summary>
        /// isPlaying stays true until Stop is called or the source is disabled, since no clip
        /// length is played out. In Unity it turns false once the clip ends. timesPlayed has no
        /// Unity counterpart.
        /// </summary>
        public void Play() { isPlaying = true; timesPlayed++; }
        public void Stop() { isPlaying = false; }

        // As in the engine: enabled on an active object, at scene start too, a play-on-awake source
        // plays its clip, if it has one; disabled or made inactive, it stops.
        void OnEnable() { if (playOnAwake && clip != null) Play(); }
        void OnDisable() { Stop(); }
    }

    public class Animator : Behaviour
    {
        public string playedState;
        public void Play(string stateName) { playedState = stateName; }
    }

    public class Camera : Behaviour
    {
        public static Camera main { get; } = new Camera();
        public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static Vector3 mousePosition;
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
    }

    public static class Application
    {
        public static string loadedLevelName = "";
        // What the game asked of the host: the last address opened and whether it asked to quit.
        public static string openedURL;
        public static bool quitAsked;

        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
            // Only the name is stored and the unkept root objects are destroyed at once; no object
            // of the named scene is built. Unity loads the named scene's objects.
            foreach (GameObject go in Engine.objects.Where(o => o.transform.parent == null && !o.keptOnLoad).ToList()) Engine.DestroyObject(go);
        }
        public static void OpenURL(string url) { openedURL = url; Debug.Log("OpenURL " + url); }
        public static void Quit() { quitAsked = true; Debug.Log("Quit"); }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in this static dictionary for the life of the process, and only ints
        /// are held. Unity also stores floats and strings and writes them to disk.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) { return ints.TryGetValue(key, out int v) ? v : 0; }
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static void DeleteAll() { ints.Clear(); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class Time
    {
        public static float time;
        /// <summary>
        /// This is a fixed step, so Engine.Run(1f) is exactly 60 frames. In Unity, deltaTime is the
        /// measured length of the last frame.
        /// </summary>
        public static float deltaTime = 1f / 60f;
    }

    public static class Mathf
    {
        public static float Min(float a, float b) { return Math.Min(a, b); }
        public static float Max(float a, float b) { return Math.Max(a, b); }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    /// <summary>
    /// The stand-in's own frame loop and input, the part of the engine that runs a scene.
    /// </summary>
    public static class Engine
    {
        internal class Invocation { public MonoBehaviour owner; public string method; public float due, repeat; }
        internal class Routine { public MonoBehaviour owner; public IEnumerator steps; public float wakeAt; public bool waiting; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Routine> routines = new List<Routine>();
        internal static event Action Tick;
        static GameObject pressed;

        /// <summary>Runs one frame: Awake/OnEnable, Start, mouse drag, Update, tweens, Invoke, coroutines.</summary>
        public static void Frame()
        {
            Time.time += Time.deltaTime;
            foreach (Behaviour b in Active<Behaviour>().Where(b => !b.awoken).ToList())
            {
                if (b.destroyed) continue;
                b.awoken = true;
                Call(b, "Awake");
                if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
            }
            foreach (MonoBehaviour b in Active<MonoBehaviour>().Where(b => !b.started).ToList())
                if (!b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy) { b.started = true; Call(b, "Start"); }
            if (pressed != null && pressed.activeInHierarchy) Mouse(pressed, "OnMouseDrag");
            foreach (MonoBehaviour b in Active<MonoBehaviour>().Where(b => b.started).ToList())
                if (!b.destroyed && b.enabled && b.gameObject.activeInHierarchy) Call(b, "Update");
            Tick?.Invoke();
            foreach (Invocation c in invokes.Where(c => c.due <= Time.time + 1e-4f).ToList())
            {
                if (c.repeat > 0) c.due += c.repeat; else invokes.Remove(c);
                if (!c.owner.destroyed) Call(c.owner, c.method);
            }
            foreach (Routine r in routines.ToList())
                if (!r.waiting || r.wakeAt <= Time.time + 1e-4f) { routines.Remove(r); Resume(r); }
            Input.keysDown.Clear();
        }

        /// <summary>Runs frames for the given number of seconds.</summary>
        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds / Time.deltaTime); n > 0; n--) Frame();
        }

        /// <summary>Presses the mouse at a point: OnMouseDown goes to the object whose enabled collider is under it, nearest the camera.</summary>
        public static void Press(float x, float y)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            pressed = objects.Where(o => o.activeInHierarchy && o.GetComponent<BoxCollider>() is BoxCollider c && c.enabled && c.bounds.Contains(x, y))
                .OrderBy(o => o.transform.position.z).FirstOrDefault();
            if (pressed != null) Mouse(pressed, "OnMouseDown");
        }

        public static void Move(float x, float y) { Input.mousePosition = new Vector3(x, y, 0); }

        public static void Release()
        {
            GameObject o = pressed;
            pressed = null;
            if (o != null && o.activeInHierarchy) Mouse(o, "OnMouseUp");
        }

        /// <summary>A press and release on the same point, a frame apart.</summary>
        public static void Click(float x, float y) { Press(x, y); Frame(); Release(); Frame(); }

        /// <summary>Presses at the first point (x, y), moves through the others a tenth of a unit a frame, and releases.</summary>
        public static void Drag(params float[] path)
        {
            Press(path[0], path[1]);
            Frame();
            for (int p = 2; p + 1 < path.Length; p += 2)
            {
                float x0 = Input.mousePosition.x, y0 = Input.mousePosition.y, x1 = path[p], y1 = path[p + 1];
                int steps = Math.Max(1, (int)Math.Ceiling(new Vector3(x1 - x0, y1 - y0).magnitude / 0.1f));
                for (int i = 1; i <= steps; i++) { Move(x0 + (x1 - x0) * i / steps, y0 + (y1 - y0) * i / steps); Frame(); }
            }
            Release();
            Frame();
        }

        public static void KeyDown(KeyCode key) { Input.keysDown.Add(key); }

        /// <summary>Unloads every object, kept ones too, and clears the clock, the input and what the game asked of the host.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList()) DestroyObject(go);
            invokes.Clear();
            routines.Clear();
            pressed = null;
            Input.keysDown.Clear();
            Time.time = 0;
            Application.loadedLevelName = "";
            Application.openedURL = null;
            Application.quitAsked = false;
        }

        internal static void DestroyObject(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Transform child in go.transform.children.ToList()) DestroyObject(child.gameObject);
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            objects.Remove(go);
            if (pressed == go) pressed = null;
        }

        static IEnumerable<T> Active<T>()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>());
        }

        internal static List<Behaviour> Running(GameObject root)
        {
            return Descendants(root).Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Behaviour>()).Where(b => b.awoken && b.enabled).ToList();
        }

        static IEnumerable<GameObject> Descendants(GameObject go)
        {
            return new[] { go }.Concat(go.transform.children.SelectMany(c => Descendants(c.gameObject)));
        }

        static void Mouse(GameObject o, string message)
        {
            foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList())
                if (!b.destroyed && b.enabled) Call(b, message);
        }

        // Finds a message by name, public or private, as the engine does.
        internal static bool Call(Behaviour b, string methodName)
        {
            MethodInfo m = null;
            for (Type t = b.GetType(); m == null && t != null; t = t.BaseType)
                m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            if (m == null) return false;
            object result;
            try { result = m.Invoke(b, null); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
            if (result is IEnumerator routine) ((MonoBehaviour)b).StartCoroutine(routine);
            return true;
        }

        // Runs a coroutine to its next yield; it stops when its object is gone or inactive.
        internal static void Resume(Routine r)
        {
            if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy || !r.steps.MoveNext()) return;
            r.waiting = r.steps.Current is WaitForSeconds;
            if (r.waiting) r.wakeAt = Time.time + ((WaitForSeconds)r.steps.Current).seconds;
            routines.Add(r);
        }
    }
}
