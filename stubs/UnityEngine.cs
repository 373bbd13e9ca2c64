// Stand-in for the Unity engine (namespace UnityEngine). Unity can't run here: this plain host keeps one world
// of GameObjects, sends the game's messages, runs coroutines, moves bodies, fires triggers, loads the scenes
// that the host builds in code (Engine, the stand-in's own API) and keeps PlayerPrefs in a text file.
// Only the members the game calls, and what the host needs to drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    /// <summary>The host's loop: scenes by build index, frames, destroys and loads. Not Unity's API.</summary>
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<GameObject> doomed = new List<GameObject>();
        internal static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        internal static int pending = -1;
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static string scene { get; private set; }

        public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

        /// <summary>Takes a built hierarchy out of the world: a template that only Instantiate copies.</summary>
        public static T Prefab<T>(T root) where T : Component
        {
            foreach (var t in root.GetComponentsInChildren<Transform>()) objects.Remove(t.gameObject);
            return root;
        }

        /// <summary>The live components of a type, in creation order.</summary>
        public static IEnumerable<T> All<T>() where T : class
        {
            return objects.ToArray().SelectMany(g => g.components.OfType<T>());
        }

        public static void Run(float seconds, float dt = 1f / 60f)
        {
            for (float t = 0; t < seconds - dt / 2; t += dt) Frame(dt);
        }

        public static void Frame(float dt)
        {
            Time.deltaTime = dt * Time.timeScale;
            for (bool more = true; more;)
            {
                more = false;
                foreach (var b in behaviours.ToArray())
                    if (!b.started && b.Active) { b.started = more = true; Send(b, "Start"); }
            }
            foreach (var b in behaviours.ToArray())
                if (b.started && b.Active) Send(b, "Update");
            foreach (var c in coroutines.ToArray())
                if (!Step(c)) coroutines.Remove(c);
            Physics.Step(Time.deltaTime);
            foreach (var g in doomed.ToArray()) Kill(g);
            doomed.Clear();
            Input.tapped = false;
            if (pending >= 0) Load(pending);
        }

        /// <summary>Clears the world and the host's settings: a fresh start for each test.</summary>
        public static void Reset()
        {
            foreach (var g in objects.ToArray()) Kill(g);
            coroutines.Clear(); doomed.Clear(); scenes.Clear();
            pending = -1; scene = null;
            Time.timeScale = 1;
            Input.held.Clear(); Input.acceleration = Vector3.zero; Input.tapped = false;
            Physics.Reset();
        }

        static void Load(int index)
        {
            pending = -1;
            foreach (var g in objects.ToArray()) if (!g.Kept) Kill(g);
            scene = scenes[index].Key;
            Console.WriteLine("[scene] " + scene);
            scenes[index].Value();
            foreach (var b in All<MonoBehaviour>().ToArray()) Wake(b);
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (b.awake) return;
            b.awake = true;
            behaviours.Add(b);
            Send(b, "Awake");
            if (b.Active) Send(b, "OnEnable");
        }

        static void Kill(GameObject g)
        {
            if (g.destroyed) return;
            foreach (var t in g.transform.children.ToArray()) Kill(t.gameObject);
            foreach (var b in g.components.OfType<MonoBehaviour>())
                if (b.awake && b.Active) Send(b, "OnDisable");
            foreach (var c in g.components) c.destroyed = true;
            g.destroyed = true;
            g.transform.parent = null;
            objects.Remove(g);
            behaviours.RemoveAll(b => b.gameObject == g);
        }

        internal static bool Step(Coroutine c)
        {
            if (!c.owner) return false;
            if (c.wait > 0 && (c.wait -= Time.deltaTime) > 0) return true;
            if (!c.routine.MoveNext()) return false;
            // A WaitForEndOfFrame or null yield waits only for the next Frame call in this stub.
            // Unity resumes a WaitForEndOfFrame later in the same frame.
            c.wait = c.routine.Current is WaitForSeconds w ? w.seconds : 0;
            return true;
        }

        /// <summary>Calls a message by name, at any access level; false when the object has no such method.</summary>
        internal static bool Send(object target, string name, params object[] args)
        {
            var key = (target.GetType(), name);
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = key.Item1; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name);
                methods[key] = m;
            }
            if (m == null) return false;
            try { m.Invoke(target, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            return true;
        }
    }

    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

        /// <summary>
        /// Only a GameObject can be passed in this stub, because a component fails the cast and
        /// throws. Unity instead destroys just that component.
        /// </summary>
        public static void Destroy(Object o) { Engine.doomed.Add((GameObject)o); }

        public static void DontDestroyOnLoad(Object o) { (o as GameObject ?? ((Component)o).gameObject).kept = true; }

        /// <summary>Copies a GameObject (or a component's) with its children and components; references inside point to the copies.</summary>
        public static Object Instantiate(Object original)
        {
            var map = new Dictionary<Object, Object>();
            var copies = new List<Component>();
            GameObject copy = (original as GameObject ?? ((Component)original).gameObject).Copy(null, map, copies);
            foreach (var c in copies)
                for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object v = f.GetValue(c);
                        if (v is Object o && map.TryGetValue(o, out Object to)) f.SetValue(c, to);
                        else if (v is Object[] a)
                        {
                            var b = (Object[])a.Clone();
                            for (int i = 0; i < b.Length; i++)
                                if (b[i] != null && map.TryGetValue(b[i], out to)) b[i] = to;
                            f.SetValue(c, b);
                        }
                    }
            foreach (var b in copy.GetComponentsInChildren<MonoBehaviour>()) Engine.Wake(b);
            return map[original];
        }

        internal Object Clone() { return (Object)MemberwiseClone(); }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public Transform transform;
        internal bool kept;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        internal bool Kept { get { return kept || (transform.parent != null && transform.parent.gameObject.Kept); } }

        /// <summary>
        /// Only the flag changes in this stub. Unity also calls OnDisable or OnEnable on the
        /// object's behaviours when their activity changes.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            c.name = name;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : class { return components.OfType<T>().FirstOrDefault(); }

        public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }

        public T[] GetComponentsInChildren<T>() where T : class
        {
            return components.OfType<T>().Concat(transform.children.SelectMany(t => t.gameObject.GetComponentsInChildren<T>())).ToArray();
        }

        /// <summary>Calls the method on each MonoBehaviour of the object, as an NGUI button does.</summary>
        public void SendMessage(string methodName)
        {
            bool received = false;
            foreach (var b in components.OfType<MonoBehaviour>().ToArray()) received |= Engine.Send(b, methodName);
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        internal GameObject Copy(Transform parent, Dictionary<Object, Object> map, List<Component> copies)
        {
            var go = new GameObject(name) { tag = tag, layer = layer, activeSelf = activeSelf };
            map[this] = go;
            map[transform] = go.transform;
            go.transform.parent = parent;
            go.transform.localPosition = transform.localPosition;
            go.transform.localRotation = transform.localRotation;
            foreach (var c in components.Skip(1))
            {
                var k = (Component)c.Clone();
                k.gameObject = go;
                if (k is MonoBehaviour m) m.awake = m.started = false;
                go.components.Add(k);
                copies.Add(k);
                map[c] = k;
            }
            foreach (var t in transform.children) t.gameObject.Copy(go.transform, map, copies);
            return go;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
        public Component GetComponent(string type) { return gameObject.GetComponent(type); }
        public T[] GetComponentsInChildren<T>() where T : class { return gameObject.GetComponentsInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;
        internal bool Active { get { return this && enabled && gameObject.activeInHierarchy; } }

        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            if (Engine.Step(c)) Engine.coroutines.Add(c);
            return c;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float wait;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame { }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation;
        internal List<Transform> children = new List<Transform>();
        Transform up;

        public Transform parent
        {
            get { return up; }
            set
            {
                Vector3 world = position;
                if (up != null) up.children.Remove(this);
                up = value;
                if (up != null) up.children.Add(this);
                position = world;
            }
        }

        public Vector3 position
        {
            // Parents offset only by position in this stub. Unity also applies each parent's
            // rotation and scale.
            get { return up == null ? localPosition : up.position + localPosition; }
            set { localPosition = up == null ? value : value - up.position; }
        }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static HashSet<(int, int)> ignored = new HashSet<(int, int)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            var key = (Math.Min(layer1, layer2), Math.Max(layer1, layer2));
            if (ignore) ignored.Add(key); else ignored.Remove(key);
        }

        internal static void Reset() { ignored.Clear(); touching.Clear(); }

        /// <summary>Moves rigidbodies by their velocity and sends OnTriggerEnter to both sides of each new overlap.</summary>
        internal static void Step(float dt)
        {
            var live = Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToArray();
            // Bodies move only by their velocity in this stub, and gravity and angularVelocity are
            // never applied. Unity applies gravity to rigidbodies that use it.
            foreach (var r in live.OfType<Rigidbody>()) r.transform.position += r.velocity * dt;
            var colliders = live.OfType<SphereCollider>().ToArray();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    SphereCollider a = colliders[i], b = colliders[j];
                    int la = a.gameObject.layer, lb = b.gameObject.layer;
                    if (!a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy
                        || ignored.Contains((Math.Min(la, lb), Math.Max(la, lb)))
                        || (a.transform.position - b.transform.position).magnitude > a.radius + b.radius) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    // Only pairs of SphereColliders are checked in this stub. OnTriggerEnter is
                    // sent for any new overlap without Unity's isTrigger and rigidbody
                    // requirements, and no OnTriggerStay or OnTriggerExit follows.
                    foreach (var m in a.gameObject.components.OfType<MonoBehaviour>().ToArray()) Engine.Send(m, "OnTriggerEnter", b);
                    foreach (var m in b.gameObject.components.OfType<MonoBehaviour>().ToArray()) Engine.Send(m, "OnTriggerEnter", a);
                }
            touching = now;
        }
    }

    public class Collider : Component { }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class CharacterController : Component
    {
        /// <summary>Moves by the motion, kept on the road: the ground plane at y = 0.</summary>
        public void Move(Vector3 motion)
        {
            // Moves in this stub collide with nothing, and only the ground at y = 0 stops them.
            // Unity's CharacterController stops at colliders.
            Vector3 p = transform.position + motion;
            if (p.y < 0) p.y = 0;
            transform.position = p;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
    }

    public static class PlayerPrefs
    {
        /// <summary>The key=value file that keeps the values between runs.</summary>
        public static string path = "PlayerPrefs.txt";
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (File.Exists(path))
                    foreach (var line in File.ReadAllLines(path))
                    {
                        int i = line.IndexOf('=');
                        if (i > 0) values[line.Substring(0, i)] = line.Substring(i + 1);
                    }
                AppDomain.CurrentDomain.ProcessExit += (s, e) => Save();
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            return Values.TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : defaultValue;
        }

        public static void SetInt(string key, int value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); }
        public static void SetFloat(string key, float value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteAll() { Values.Clear(); }
        public static void Save() { File.WriteAllLines(path, Values.Select(p => p.Key + "=" + p.Value)); }
    }

    public enum KeyCode { LeftArrow, RightArrow }

    /// <summary>Keys, tilt and taps, all set by the host.</summary>
    public static class Input
    {
        public static HashSet<KeyCode> held = new HashSet<KeyCode>();
        public static Vector3 acceleration;
        public static Vector3 mousePosition;
        /// <summary>A tap began this frame; cleared at the frame's end.</summary>
        public static bool tapped;

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return button == 0 && tapped; }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public enum RuntimePlatform { Android, IPhonePlayer, WindowsPlayer }

    public static class Application
    {
        /// <summary>
        /// This stays Android in this stub, while Unity reports the platform actually running.
        /// </summary>
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static int targetFrameRate;
        public static void LoadLevel(int index) { Engine.pending = index; }
        public static void LoadLevel(string name) { Engine.pending = Engine.scenes.FindIndex(s => s.Key == name); }
        public static void OpenURL(string url) { Console.WriteLine("[open link] " + url); }
    }

    public static class Screen
    {
        public static int width = 800;
        public static int height = 480;
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class SystemInfo
    {
        public static int processorCount { get { return Environment.ProcessorCount; } }
        public static int graphicsMemorySize = 512;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("[error] " + message); }
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        /// <summary>
        /// Max is never returned in this stub, while Unity's float Range can return it.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize;
        public static Camera mainCamera { get { return Engine.All<Camera>().FirstOrDefault(); } }
    }

    public enum LightRenderMode { Auto, ForcePixel, ForceVertex }

    public class Light : Behaviour
    {
        public LightRenderMode renderMode;
        public float intensity = 1;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            Console.WriteLine("[sound] " + name); // starts the clip again from its start
            isPlaying = true;
        }

        public void Stop() { isPlaying = false; }
    }

    public class Texture : Object { }

    public class Material : Object
    {
        public Texture mainTexture;
        Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public Material() { }
        public Material(Material source)
        {
            name = source.name;
            mainTexture = source.mainTexture;
            offsets = new Dictionary<string, Vector2>(source.offsets);
        }

        public Vector2 GetTextureOffset(string property) { return offsets.TryGetValue(property, out Vector2 v) ? v : new Vector2(0, 0); }
        public void SetTextureOffset(string property, Vector2 offset) { offsets[property] = offset; }
    }

    public class Renderer : Component
    {
        public Material material;
        public bool enabled = true;
    }

    public class MeshRenderer : Renderer { }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class GUITexture : Behaviour
    {
        public Rect pixelInset;
        public Color color;
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion Euler(float x, float y, float z) { return new Quaternion { eulerAngles = new Vector3(x, y, z) }; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b) : this(r, g, b, 1) { }
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public bool Contains(Vector3 point) { return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
