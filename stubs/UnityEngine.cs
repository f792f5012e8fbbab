// Stand-in for the Unity game engine (namespace UnityEngine): a plain object model, frame loop,
// coroutines, time and keyboard input, so that the game's scripts build and run outside the
// engine. It renders nothing and simulates no physics; the host (a test or the example) builds
// a scene's objects in code, runs frames with EngineLoop.Step and presses keys with
// Input.PressKey. Only what the scripts call is here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class HideInInspector : Attribute { }

    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // Unity's DontDestroyOnLoad works only on root objects; here a child instead marks its
            // root as kept.
            go.transform.root.gameObject.kept = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        private bool activeSelfValue = true;

        public string tag = "Untagged";
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObjectValue = this;
            components.Add(transform);
            all.Add(this);
        }

        public bool activeSelf { get { return activeSelfValue; } }

        public bool activeInHierarchy
        {
            get { return activeSelfValue && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (value == activeSelfValue)
                return;
            bool wasActive = activeInHierarchy;
            activeSelfValue = value;
            if (wasActive != activeInHierarchy)
                foreach (Behaviour b in BehavioursBelow())
                    if (value) b.Activated(); else b.Deactivated();
        }

        internal IEnumerable<Behaviour> BehavioursBelow()
        {
            return transform.SelfAndDescendants().SelectMany(t => t.gameObject.components.OfType<Behaviour>()).ToList();
        }

        public static GameObject Find(string path)
        {
            string[] parts = path.Trim('/').Split('/');
            foreach (GameObject go in all.ToList())
            {
                if (!go.activeInHierarchy || go.name != parts[parts.Length - 1])
                    continue;
                Transform t = go.transform;
                bool match = true;
                for (int i = parts.Length - 2; i >= 0 && match; i--)
                {
                    t = t.parent;
                    match = t != null && t.name == parts[i];
                }
                if (match)
                    return go;
            }
            return null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObjectValue = this;
            if (component is Transform newTransform)
            {
                Transform old = transform;
                newTransform.CopyFrom(old);
                components[components.IndexOf(old)] = newTransform;
                transform = newTransform;
                return component;
            }
            components.Add(component);
            if (component is Behaviour behaviour && activeInHierarchy)
                behaviour.Activated();
            return component;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>()
        {
            return transform.SelfAndDescendants().Where(t => t == transform || t.gameObject.activeInHierarchy)
                .SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();
        }

        public bool CompareTag(string value) { return tag == value; }

        /// <summary>Calls the named method, private ones too, on every behaviour of this object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // Unity reports an error by default when no behaviour has the method; here the message
            // is silently dropped.
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
                behaviour.Call(methodName, value);
        }

        internal void DestroyNow()
        {
            foreach (Transform child in transform.children.ToList())
                child.gameObject.DestroyNow();
            if (activeInHierarchy)
                foreach (Behaviour b in components.OfType<Behaviour>())
                    b.Deactivated();
            destroyed = true;
            foreach (Component c in components)
                c.destroyed = true;
            transform.SetParent(null);
            all.Remove(this);
        }
    }

    public class Component : Object
    {
        internal GameObject gameObjectValue;

        public GameObject gameObject { get { return gameObjectValue; } }
        public Transform transform { get { return gameObjectValue.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public bool CompareTag(string value) { return gameObject.CompareTag(value); }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
        public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentValue;

        /// <summary>
        /// A plain field here, so moving a parent leaves its children where they are, unlike Unity,
        /// where position is in world space and follows the parent.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return parentValue; } set { SetParent(value); } }
        public Transform root { get { return parentValue == null ? this : parentValue.root; } }
        public int childCount { get { return children.Count; } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        internal void CopyFrom(Transform other)
        {
            position = other.position;
            rotation = other.rotation;
            localScale = other.localScale;
            parentValue = other.parentValue;
            if (parentValue != null)
                parentValue.children[parentValue.children.IndexOf(other)] = this;
            children.AddRange(other.children);
            foreach (Transform child in children)
                child.parentValue = this;
        }

        public void SetParent(Transform newParent)
        {
            if (parentValue != null)
                parentValue.children.Remove(this);
            parentValue = newParent;
            if (newParent != null)
                newParent.children.Add(this);
        }

        public Transform GetChild(int index) { return children[index]; }

        /// <summary>Finds a descendant by a path of names, inactive ones included.</summary>
        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                current = current.children.FirstOrDefault(c => c.name == part);
                if (current == null)
                    return null;
            }
            return current;
        }

        public Vector3 InverseTransformDirection(Vector3 direction)
        {
            return Quaternion.Inverse(rotation) * direction;
        }

        internal IEnumerable<Transform> SelfAndDescendants()
        {
            yield return this;
            foreach (Transform child in children.ToList())
                foreach (Transform t in child.SelfAndDescendants())
                    yield return t;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;
    }

    public class Behaviour : Component
    {
        private bool enabledValue = true;
        internal bool awoken;
        internal bool started;

        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (value == enabledValue)
                    return;
                enabledValue = value;
                if (gameObject.activeInHierarchy && awoken)
                    Call(value ? "OnEnable" : "OnDisable", null);
            }
        }

        public bool isActiveAndEnabled { get { return enabledValue && gameObject.activeInHierarchy && !destroyed; } }

        internal void Activated()
        {
            if (!awoken)
            {
                awoken = true;
                EngineLoop.behaviours.Add(this);
                Call("Awake", null);
            }
            if (enabledValue)
                Call("OnEnable", null);
        }

        internal void Deactivated()
        {
            EngineLoop.StopCoroutinesOf(this);
            if (enabledValue && awoken)
                Call("OnDisable", null);
        }

        internal void Call(string methodName, object value)
        {
            for (Type type = GetType(); type != null && type != typeof(Behaviour); type = type.BaseType)
            {
                MethodInfo method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= 1);
                if (method != null)
                {
                    method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
                    return;
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) { Debug.Log(message); }

        /// <summary>
        /// Unity refuses to start a coroutine on an inactive object and logs an error; this stub
        /// starts it anyway.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(this, routine);
            EngineLoop.coroutines.Add(coroutine);
            coroutine.Advance();
            return coroutine;
        }

        public void StopAllCoroutines() { EngineLoop.StopCoroutinesOf(this); }
    }

    public class YieldInstruction { }

    public class WaitForEndOfFrame : YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        private readonly IEnumerator routine;
        internal bool done;
        internal Coroutine waitingParent;
        private object waitingOn;
        private int frameSet;
        private float resumeAt;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal void Stop()
        {
            done = true;
            EngineLoop.coroutines.Remove(this);
        }

        internal bool Ready(bool endOfFrame)
        {
            if (done || waitingOn is Coroutine)
                return false;
            if (waitingOn is WaitForEndOfFrame)
                return endOfFrame;
            if (endOfFrame || frameSet == EngineLoop.frameCount)
                return false;
            if (waitingOn is WaitForSeconds)
                return Time.time >= resumeAt;
            if (waitingOn is WaitForSecondsRealtime)
                return Time.realtimeSinceStartup >= resumeAt;
            return true;
        }

        internal void Advance()
        {
            if (done)
                return;
            if (!routine.MoveNext())
            {
                Stop();
                if (waitingParent != null && !waitingParent.done)
                {
                    waitingParent.waitingOn = null;
                    waitingParent.Advance();
                }
                return;
            }
            waitingOn = routine.Current;
            frameSet = EngineLoop.frameCount;
            if (waitingOn is WaitForSeconds scaled)
                resumeAt = Time.time + scaled.seconds;
            else if (waitingOn is WaitForSecondsRealtime real)
                resumeAt = Time.realtimeSinceStartup + real.seconds;
            else if (waitingOn is Coroutine child)
            {
                if (child.done)
                {
                    waitingOn = null;
                    Advance();
                }
                else
                    child.waitingParent = this;
            }
        }
    }

    /// <summary>The host's part: runs frames the way the engine's player loop would.</summary>
    public static class EngineLoop
    {
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static int frameCount;

        /// <summary>Set by Application.Quit; the host ends its loop when it sees it.</summary>
        public static bool quitRequested;

        /// <summary>Runs one frame of the given length: Starts, Updates, coroutines, end of frame.</summary>
        public static void Step(float seconds)
        {
            frameCount++;
            Time.unscaledDeltaTime = seconds;
            // Unity also caps deltaTime at Time.maximumDeltaTime, while here any step length
            // passes straight through.
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.realtimeSinceStartup += seconds;
            Input.BeginFrame();
            Rewired.ReInput.players.BeginFrame();

            behaviours.RemoveAll(b => b.destroyed);
            foreach (Behaviour b in behaviours.ToList())
                if (!b.started && b.isActiveAndEnabled)
                {
                    b.started = true;
                    b.Call("Start", null);
                }
            foreach (Behaviour b in behaviours.ToList())
                if (b.started && b.isActiveAndEnabled)
                    b.Call("Update", null);
            RunCoroutines(false);
            RunCoroutines(true);

            Input.EndFrame();
            Rewired.ReInput.players.EndFrame();
        }

        /// <summary>Steps frames of the given length until the given engine time has passed.</summary>
        public static void Run(float seconds, float frame = 1f / 60f)
        {
            for (float t = 0; t < seconds; t += frame)
                Step(frame);
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToList())
                if (c.Ready(endOfFrame))
                    c.Advance();
        }

        internal static void StopCoroutinesOf(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines.Where(c => c.owner == owner).ToList())
                c.Stop();
        }

        internal static void StopCoroutinesOf(Behaviour owner)
        {
            if (owner is MonoBehaviour mono)
                StopCoroutinesOf(mono);
        }

        /// <summary>Destroys every object and resets time, input and the active scene.</summary>
        public static void Reset()
        {
            foreach (GameObject go in GameObject.all.ToList())
                if (go.transform.parent == null)
                    go.DestroyNow();
            GameObject.all.Clear();
            behaviours.Clear();
            coroutines.Clear();
            Time.timeScale = 1;
            Time.time = Time.deltaTime = Time.unscaledDeltaTime = Time.realtimeSinceStartup = 0;
            Input.Clear();
            Rewired.ReInput.players.Clear();
            SceneManagement.SceneManager.Reset();
            quitRequested = false;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static float timeScale = 1;
    }

    public enum KeyCode
    {
        Return, Escape, Space,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        /// <summary>The host's part: holds the key down for the next frame only.</summary>
        public static void PressKey(KeyCode key) { pressed.Add(key); }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

        public static bool anyKeyDown { get { return down.Count > 0; } }

        public static void ResetInputAxes() { down.Clear(); }

        internal static void BeginFrame()
        {
            down.UnionWith(pressed);
            pressed.Clear();
        }

        internal static void EndFrame() { down.Clear(); }

        internal static void Clear()
        {
            pressed.Clear();
            down.Clear();
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Always true here; Unity returns false in a non-development player.
        /// </summary>
        public static bool isDebugBuild { get { return true; } }
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public static class Screen
    {
        /// <summary>
        /// The display modes of the monitor that the stand-in pretends to have; like a real display,
        /// it lists its largest size once for each of two refresh rates.
        /// </summary>
        public static Resolution[] resolutions
        {
            get
            {
                return new[] { Mode(1280, 720), Mode(1600, 900), Mode(1920, 1080), Mode(1920, 1080) };
            }
        }

        public static Resolution currentResolution { get { return Mode(1920, 1080); } }
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static bool fullScreen { get; private set; } = true;

        /// <summary>
        /// Applied at once here; Unity switches the resolution when the current frame ends.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }

        private static Resolution Mode(int width, int height)
        {
            return new Resolution { width = width, height = height };
        }
    }

    public static class QualitySettings
    {
        public static int vSyncCount;
        private static int level;

        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
        public static int GetQualityLevel() { return level; }
    }

    public static class Application
    {
        /// <summary>
        /// Settable here and fixed to a temp folder, whereas in Unity it is read-only and chosen by
        /// the platform.
        /// </summary>
        public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "DriftGame");

        /// <summary>
        /// Only prints the address and opens nothing.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }

        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            EngineLoop.quitRequested = true;
        }
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        /// <summary>Reads a file copied next to the assembly under Resources/.</summary>
        public static T Load<T>(string path) where T : Object
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            string file = Directory.GetFiles(folder, "*", SearchOption.AllDirectories)
                .FirstOrDefault(f => Path.ChangeExtension(Path.GetRelativePath(folder, f), null).Replace('\\', '/') == path);
            // Any type other than TextAsset gives null here, while Unity loads any asset type
            // found under Resources.
            if (file == null || typeof(T) != typeof(TextAsset))
                return null;
            return new TextAsset { name = path, text = File.ReadAllText(file) } as T;
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera") && c.enabled); }
        }
    }

    public class Animator : Behaviour
    {
        /// <summary>The last trigger set and the last state played, for the host to read.</summary>
        public string lastTrigger;
        public int lastStateHash;

        public void SetTrigger(string name) { lastTrigger = name; }

        public void Play(int stateNameHash, int layer, float normalizedTime) { lastStateHash = stateNameHash; }

        public static int StringToHash(string name)
        {
            int hash = 17;
            foreach (char c in name)
                hash = hash * 31 + c;
            return hash;
        }
    }

    public class ParticleSystem : Component
    {
        /// <summary>
        /// Does nothing here; Unity starts the particle effect.
        /// </summary>
        public void Play() { }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool mute;

        public bool isPlaying { get; private set; }

        /// <summary>
        /// Nothing is heard, and isPlaying stays true until Stop, whereas in Unity it turns false
        /// when a non-looping clip ends. PlayOneShot does nothing at all.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip shot) { }
    }

    public class AudioLowPassFilter : Behaviour { }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool isKinematic;
    }

    public class Collider : Behaviour { }

    public class Collision
    {
        public Vector3 relativeVelocity { get; set; }
        public GameObject gameObject { get; set; }
    }

    public class Renderer : Component
    {
        public Material material { get; set; } = new Material();
    }

    public class Material
    {
        public Color color = Color.white;
    }

    public class TextMesh : Component
    {
        public string text;
        public Color color = Color.white;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        private static int active;

        /// <summary>Raised after a load, so that the host can build that scene's objects.</summary>
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return new Scene { buildIndex = active }; }

        /// <summary>Sets the active scene without loading it, for a host that builds it itself.</summary>
        public static void SetActiveScene(int buildIndex) { active = buildIndex; }

        /// <summary>
        /// Unity completes the load in a later frame; here the old objects are destroyed and
        /// sceneLoaded is raised within this call.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            foreach (GameObject go in GameObject.all.ToList())
                if (go.transform.parent == null && !go.kept && !go.destroyed)
                    go.DestroyNow();
            active = sceneBuildIndex;
            Debug.Log("Loaded scene " + sceneBuildIndex);
            sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single);
        }

        internal static void Reset()
        {
            active = 0;
            sceneLoaded = null;
        }
    }
}
