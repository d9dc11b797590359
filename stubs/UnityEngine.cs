// Stand-in for the Unity engine (UnityEngine, .UI, .SceneManagement, .EventSystems): only the members
// the game's scripts call, run for real in one process, plus the tiny Host API with which a host
// registers scenes and prefabs, runs frames and sets input. Not the engine's own code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) => o != null;
        public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static T FindObjectOfType<T>() where T : Object => Host.Objects().SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        /// <summary>
        /// Only a GameObject can be destroyed in this stub; a component throws an invalid cast,
        /// whereas Unity removes just that component.
        /// </summary>
        public static void Destroy(Object o) => Host.doomed.Add((GameObject)o);
        /// <summary>
        /// A component throws an invalid cast here, while Unity keeps that component's whole
        /// object.
        /// </summary>
        public static void DontDestroyOnLoad(Object o) => ((GameObject)o).keep = true;

        /// <summary>Builds a prefab that the host registered, under parent, then wakes it.</summary>
        public static GameObject Instantiate(GameObject original, Transform parent = null)
        {
            GameObject made = null;
            Host.Build(() => made = original.builder());
            made.transform.SetParent(parent, false);
            Host.Wake(made);
            return made;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool self = true, keep;
        internal Func<GameObject> builder;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            components.Add(transform = new RectTransform { gameObject = this, name = name });
            Host.roots.Add(this);
        }

        public bool activeInHierarchy => self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (self == value) return;
            if (!value && !Host.building && activeInHierarchy) Host.Disable(this);
            self = value;
            if (value && !Host.building && activeInHierarchy) Host.Wake(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this, name = name };
            components.Add(c);
            if (!Host.building) Host.Enable(new List<Component> { c });
            return c;
        }

        public void SendMessage(string method, object value)
        {
            // A message that no component takes is dropped silently here, whereas Unity by default
            // logs an error.
            foreach (Component c in components.ToList()) Host.Send(c, method, value);
        }

        /// <summary>
        /// The name is matched whole here, while Unity reads a name with slashes as a path.
        /// </summary>
        public static GameObject Find(string name) => Host.Objects().FirstOrDefault(g => g.name == name);

        internal IEnumerable<GameObject> Tree() => transform.children.ToList().SelectMany(c => c.gameObject.Tree()).Prepend(this);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        /// <summary>What a player sees of this component, for the host's listing; null for nothing.</summary>
        public virtual string State => null;
    }

    public class Transform : Component
    {
        public Transform parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition, eulerAngles;

        public Vector3 position
        {
            // Parent rotation and scale are ignored here, unlike in Unity.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
                t = t?.children.FirstOrDefault(c => c.gameObject.name == part);
            return t;
        }

        /// <summary>
        /// Euler angles are simply added here, where Unity composes the rotation.
        /// </summary>
        public void Rotate(Vector3 angles) => eulerAngles += angles;

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            Vector3 world = position;
            if (parent != null) parent.children.Remove(this); else Host.roots.Remove(gameObject);
            parent = p;
            if (p != null) p.children.Add(this); else Host.roots.Add(gameObject);
            if (worldPositionStays) position = world;
        }

        public override string State
        {
            get
            {
                string s = (localPosition.Equals(default(Vector3)) ? "" : "at " + localPosition + " ")
                    + (eulerAngles.Equals(default(Vector3)) ? "" : "turned " + eulerAngles);
                return s == "" ? null : s.Trim();
            }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }

    public class Behaviour : Component
    {
        bool on = true;
        internal bool awoken, started;

        public bool enabled
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (awoken && gameObject.activeInHierarchy) Host.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Host.Run(this, routine);
        public void Invoke(string methodName, float time) => Host.invokes.Add((this, methodName, Time.time + time));
        public void CancelInvoke(string methodName) => Host.invokes.RemoveAll(i => i.by == this && i.method == methodName);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }
    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal Func<bool> ready;
        internal bool done;
    }

    /// <summary>A real HTTP GET (HttpClient honours http_proxy); a frame that asks isDone waits for it.</summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task<byte[]> task;

        public WWW(string url) { task = Get(url); }
        static async Task<byte[]> Get(string url)
        {
            HttpResponseMessage response = await client.GetAsync(url);
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadAsByteArrayAsync();
        }

        /// <summary>
        /// This blocks up to ten seconds until the request ends, whereas Unity's isDone never
        /// blocks.
        /// </summary>
        public bool isDone => ((IAsyncResult)task).AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(10));
        public string error => !isDone ? "timed out" : task.IsFaulted ? task.Exception.InnerException.Message : null;
        public string text => Encoding.UTF8.GetString(task.Result);
        // A PNG's IHDR holds the width and height, big-endian, at bytes 16 and 20.
        public Texture2D texture => new Texture2D(Big(16), Big(20));
        int Big(int at) => task.Result[at] << 24 | task.Result[at + 1] << 16 | task.Result[at + 2] << 8 | task.Result[at + 3];
    }

    public class Texture2D : Object
    {
        public readonly int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { name = "sprite" + texture.width + "x" + texture.height };
    }

    /// <summary>Only passed to Sprite.Create, which keeps the whole texture.</summary>
    public struct Rect
    {
        /// <summary>
        /// The values are discarded in this stub, whereas Unity's Rect keeps them.
        /// </summary>
        public Rect(float x, float y, float width, float height) { }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
        public override string ToString() => FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})");
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1);
        public static Color gray => new Color(0.5f, 0.5f, 0.5f);
        public override string ToString() => FormattableString.Invariant($"RGBA({r:0.##}, {g:0.##}, {b:0.##}, {a:0.##})");
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
    }

    public static class Mathf
    {
        public static float Sign(float f) => f >= 0 ? 1 : -1;
        public static float SmoothStep(float from, float to, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            t = -2f * t * t * t + 3f * t * t;
            return to * t + from * (1f - t);
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Time
    {
        public static float deltaTime, time, unscaledTime, timeScale = 1;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum SystemLanguage { English, Russian }

    public static class Application
    {
        public static string identifier = "com.example.cargame";
        /// <summary>
        /// Only English or Russian is reported here, while Unity reports many more languages.
        /// </summary>
        public static SystemLanguage systemLanguage => CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ru" ? SystemLanguage.Russian : SystemLanguage.English;
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
        /// <summary>At the end of the frame every object is destroyed (OnDestroy runs) and the host ends.</summary>
        public static void Quit() => Host.quit = true;
    }

    /// <summary>Kept in PlayerPrefs.json in the working folder, written on every change.</summary>
    public static class PlayerPrefs
    {
        const string File = "PlayerPrefs.json";
        static readonly Dictionary<string, string> values = System.IO.File.Exists(File)
            ? JsonSerializer.Deserialize<Dictionary<string, string>>(System.IO.File.ReadAllText(File)) : new Dictionary<string, string>();

        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out string v) ? v : defaultValue;
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out string v) ? int.Parse(v) : defaultValue;
        public static void SetInt(string key, int value) => SetString(key, value.ToString());
        public static void SetString(string key, string value)
        {
            values[key] = value;
            System.IO.File.WriteAllText(File, JsonSerializer.Serialize(values));
        }
    }

    public enum KeyCode { Escape }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>Keys and touches last one frame; axes stay until the host changes them.</summary>
    public static class Input
    {
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Touch[] touches = new Touch[0];
        public static int touchCount => touches.Length;
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        /// <summary>
        /// Any other button gives false here, while Unity throws for a button that is not set up.
        /// </summary>
        public static bool GetButtonDown(string button) => button == "Cancel" && GetKeyDown(KeyCode.Escape);
        /// <summary>
        /// An unknown axis gives 0 here, while Unity throws for it.
        /// </summary>
        public static float GetAxis(string axis) => axes.TryGetValue(axis, out float v) ? v : 0;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public static class Resources
    {
        public static Object Load(string path) => Host.prefabs.TryGetValue(path, out GameObject p) ? p : null;
    }

    public class LensFlare : Behaviour
    {
        public override string State => enabled ? "on" : "off";
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; Console.WriteLine("[Audio] " + name); }
        public void Stop() => isPlaying = false;
        public override string State => isPlaying ? "playing" : null;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly List<string> triggers = new List<string>();
        public bool GetBool(string name) => bools.TryGetValue(name, out bool b) && b;
        public void SetBool(string name, bool value) => bools[name] = value;
        /// <summary>
        /// Triggers are never reset in this stub, whereas Unity clears one when a transition uses
        /// it.
        /// </summary>
        public void SetTrigger(string name) => triggers.Add(name);
        public override string State => !enabled ? null
            : "anim[" + string.Join(" ", bools.Where(b => b.Value).Select(b => b.Key).Concat(triggers.Select(t => t + "!"))) + "]";
    }

    /// <summary>
    /// The host's side of the engine: scenes and prefabs it registers, frames it runs, input it sets.
    /// MonoBehaviour messages are called by name, private ones too, as the engine does.
    /// </summary>
    public static class Host
    {
        internal static readonly List<GameObject> roots = new List<GameObject>(), doomed = new List<GameObject>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        internal static readonly List<(MonoBehaviour by, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<(float at, Action action)> later = new List<(float, Action)>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(string scene, AsyncOperation operation)> loads = new List<(string, AsyncOperation)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static bool building, quit;

        public static string ActiveScene { get; private set; }

        public static void Scene(string name, Action build) => scenes[name] = build;

        /// <summary>Registers a prefab under its Resources path; the template it gives is for Instantiate.</summary>
        public static GameObject Prefab(string path, Func<GameObject> build)
        {
            GameObject template = new GameObject(path) { builder = build };
            roots.Remove(template);
            return prefabs[path] = template;
        }

        /// <summary>The active objects, parents before children.</summary>
        public static IEnumerable<GameObject> Objects() => roots.ToList().SelectMany(r => r.Tree()).Where(g => g.activeInHierarchy);

        public static void Press(KeyCode key) => Input.keys.Add(key);
        public static void Touch(float x, TouchPhase phase) => Input.touches = new[] { new Touch { position = new Vector2(x, 0), phase = phase } };
        public static void Axis(string axis, float value) => Input.axes[axis] = value;
        public static void Pause(bool pause) => Objects().ToList().ForEach(g => g.SendMessage("OnApplicationPause", pause));

        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.unscaledTime += seconds;
            Time.time += Time.deltaTime;
            List<Behaviour> live = Objects().SelectMany(g => g.components).OfType<Behaviour>().ToList();
            foreach (Behaviour b in live)
                if (b && b.enabled && !b.started) { b.started = true; Send(b, "Start"); }
            Each(live, "Update");
            foreach (var due in invokes.Where(i => i.at <= Time.time).ToList())
            {
                invokes.Remove(due);
                if (due.by) Send(due.by, due.method);
            }
            foreach (var due in later.Where(l => l.at <= Time.unscaledTime).ToList())
            {
                later.Remove(due);
                due.action();
            }
            foreach (Coroutine c in coroutines.ToList())
                if (!c.owner || !c.owner.gameObject.activeInHierarchy) coroutines.Remove(c);
                else if (c.ready()) Step(c);
            Each(live, "LateUpdate");

            doomed.ToList().ForEach(Kill);
            doomed.Clear();
            foreach (var load in loads.ToList())
            {
                loads.Remove(load);
                Load(load.scene);
                load.operation.isDone = true;
            }
            if (quit)
            {
                roots.ToList().ForEach(Kill);
                Environment.Exit(0);
            }
            Input.keys.Clear();
            Input.touches = new Touch[0];
        }

        /// <summary>For the other stand-ins: runs an action after some unscaled seconds.</summary>
        internal static void After(float seconds, Action action) => later.Add((Time.unscaledTime + seconds, action));

        static void Each(List<Behaviour> live, string message)
        {
            foreach (Behaviour b in live)
                if (b && b.enabled && b.gameObject.activeInHierarchy) Send(b, message);
        }

        internal static void Load(string scene)
        {
            roots.Where(g => !g.keep).ToList().ForEach(Kill);
            ActiveScene = scene;
            Build(scenes[scene]).ForEach(Wake);
        }

        internal static AsyncOperation LoadAsync(string scene)
        {
            AsyncOperation operation = new AsyncOperation();
            loads.Add((scene, operation));
            return operation;
        }

        /// <summary>Runs a builder with messages held back, so that fields are set before Awake.</summary>
        internal static List<GameObject> Build(Action build)
        {
            int before = roots.Count;
            building = true;
            try { build(); } finally { building = false; }
            return roots.Skip(before).ToList();
        }

        internal static void Wake(GameObject g) => Enable(g.Tree().SelectMany(o => o.components).ToList());

        internal static void Enable(List<Component> components)
        {
            foreach (Behaviour b in components.OfType<Behaviour>())
            {
                if (!b || !b.gameObject.activeInHierarchy) continue;
                if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
                if (b.enabled) Send(b, "OnEnable");
            }
        }

        internal static void Disable(GameObject g)
        {
            foreach (Behaviour b in g.Tree().Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<Behaviour>().ToList())
                if (b.awoken && b.enabled) Send(b, "OnDisable");
        }

        static void Kill(GameObject g)
        {
            if (g.destroyed) return;
            List<GameObject> tree = g.Tree().ToList();
            if (g.activeInHierarchy) Disable(g);
            foreach (Behaviour b in tree.SelectMany(o => o.components).OfType<Behaviour>().ToList())
                if (b.awoken) Send(b, "OnDestroy");
            if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform); else roots.Remove(g);
            foreach (GameObject o in tree)
            {
                o.destroyed = true;
                o.components.ForEach(c => c.destroyed = true);
            }
        }

        internal static Coroutine Run(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Console.WriteLine(e); more = false; }
            if (!more) { c.done = true; coroutines.Remove(c); return; }
            switch (c.routine.Current)
            {
                case WaitForSeconds w:
                    float until = Time.time + w.seconds;
                    c.ready = () => Time.time >= until;
                    break;
                case Coroutine inner: c.ready = () => inner.done; break;
                case AsyncOperation operation: c.ready = () => operation.isDone; break;
                case WWW www: c.ready = () => www.isDone; break;
                default: c.ready = () => true; break;
            }
        }

        internal static void Send(Component target, string message, object value = null)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, message), out MethodInfo m))
                methods[(type, message)] = m = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try { m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value }); }
            catch (TargetInvocationException e) { Console.WriteLine(e.InnerException); }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The scene is swapped at once here, while Unity loads it in the next frame.
        /// </summary>
        public static void LoadScene(string sceneName) => Host.Load(sceneName);
        public static AsyncOperation LoadSceneAsync(string sceneName) => Host.LoadAsync(sceneName);
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
        public override string State => "\"" + text + "\"";
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public override string State => sprite ? sprite.name : color.ToString();
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
        public override string State => interactable ? null : "disabled";
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();
            public void AddListener(Action call) => listeners.Add(call);
            public void Invoke() => listeners.ToList().ForEach(l => l());
        }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        /// <summary>
        /// Setting isOn fires nothing here, unlike Unity's Toggle, which raises onValueChanged.
        /// </summary>
        public bool isOn;
        public override string State => (isOn ? "on" : "off") + (interactable ? "" : " disabled");
    }

    public class InputField : MonoBehaviour { }
}
