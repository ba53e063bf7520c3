// Stand-in for the Unity engine (UnityEngine and UnityEngine.SceneManagement): not the engine, a
// plain player loop that lets the game's scripts run on a machine without it. The host (example/)
// builds each scene's objects when SceneManager.sceneLoaded fires and calls PlayerLoop.Frame().
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class SerializeField : Attribute { }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color red => new Color(1, 0, 0);
        public static Color white => new Color(1, 1, 1);
        public static bool operator ==(Color p, Color q) => p.r == q.r && p.g == q.g && p.b == q.b && p.a == q.a;
        public static bool operator !=(Color p, Color q) => !(p == q);
        public override bool Equals(object o) => o is Color c && c == this;
        public override int GetHashCode() => (r, g, b, a).GetHashCode();
    }

    public class Object
    {
        public string name { get; set; }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // The rotation is ignored and original must be a GameObject, unlike Unity, which
            // clones any Object and applies the rotation.
            GameObject copy = ((GameObject)original).Copy(null);
            copy.transform.position = position;
            return copy;
        }

        /// <summary>The components of type T on the active scene's active objects, parents first.</summary>
        public static T[] FindObjectsOfType<T>() => Scene.Active().SelectMany(o => o.GetComponents<T>()).ToArray();
    }

    public class Texture2D : Object
    {
        public int width { get; }
        public int height { get; }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            if (rect.x + rect.width > texture.width || rect.y + rect.height > texture.height)
                throw new ArgumentException($"Could not create sprite ({rect.x}, {rect.y}, {rect.width}, {rect.height}) from a {texture.width}x{texture.height} texture.");
            return new Sprite { texture = texture, name = $"from texture {texture.width}x{texture.height}" };
        }
    }

    public class GameObject : Object
    {
        readonly List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Scene.roots.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only the flag changes: no Awake, OnEnable or OnDisable is sent and coroutines keep
        /// running, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour behaviour && activeInHierarchy)
                behaviour.Message("Awake");
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public static GameObject Find(string name)
        {
            return Scene.Active().Where(o => o.Path == name || o.Path.EndsWith("/" + name)).FirstOrDefault();
        }

        public string Path => transform.parent == null ? name : transform.parent.gameObject.Path + "/" + name;

        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name + (parent == null ? "(Clone)" : "")) { activeSelf = activeSelf };
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            foreach (Component c in components.Skip(1))
            {
                // This is a shallow copy with no Awake: fields that point at objects inside the
                // original still point there, unlike Unity, which awakes the clone's scripts and
                // remaps such references to the copy.
                Component clone = c.Clone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            foreach (Transform child in transform.children)
                child.gameObject.Copy(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal Component Clone() => (Component)MemberwiseClone();
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Vector3 eulerAngles { get; private set; }
        public Quaternion rotation => Quaternion.identity;
        public int childCount => children.Count;

        public Vector3 position
        {
            // Parent scale and rotation are ignored, so the world position is the parent's plus
            // the local one, unlike Unity.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Vector3 lossyScale
        {
            get
            {
                Vector3 p = parent == null ? Vector3.one : parent.lossyScale;
                return new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
            }
        }

        public Transform GetChild(int index) => children[index];

        public void Translate(float x, float y, float z) => position += new Vector3(x, y, z);

        public void Rotate(float x, float y, float z) => eulerAngles += new Vector3(x, y, z);

        /// <summary>
        /// Rotation and scale are ignored here too, unlike Unity.
        /// </summary>
        public Vector3 TransformPoint(float x, float y, float z) => position + new Vector3(x, y, z);

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            if (parent == null) Scene.roots.Remove(gameObject); else parent.children.Remove(this);
            parent = newParent;
            if (parent == null) Scene.roots.Add(gameObject); else parent.children.Add(this);
            if (worldPositionStays) position = world;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>
        /// The coroutine is not tied to this behaviour: disabling or deactivating it does not stop
        /// the coroutine, and only the next scene load does, unlike Unity.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine) => Coroutine.Start(routine);

        internal void Message(string method)
        {
            MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            try
            {
                m?.Invoke(this, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + GetType().Name + "." + method);
            }
        }
    }

    public class AudioSource : Behaviour
    {
        public float volume { get; set; } = 1;
        public void Play() => Console.WriteLine("[audio] play " + gameObject.name);
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    /// <summary>As in the engine, an IEnumerator that keeps a coroutine waiting while keepWaiting.</summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    public class Coroutine : YieldInstruction
    {
        static readonly List<Coroutine> running = new List<Coroutine>();
        readonly IEnumerator routine;
        object waitingOn;
        float resumeAt;
        int steppedFrame;
        bool done;

        Coroutine(IEnumerator routine) { this.routine = routine; }

        internal static Coroutine Start(IEnumerator routine)
        {
            Coroutine c = new Coroutine(routine);
            running.Add(c);
            c.Step();
            return c;
        }

        void Step()
        {
            steppedFrame = Time.frameCount;
            try
            {
                done = !routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e.GetType().Name + ": " + e.Message + " in a coroutine");
                done = true;
            }
            if (done)
            {
                running.Remove(this);
                return;
            }
            waitingOn = routine.Current;
            if (waitingOn is WaitForSeconds w) resumeAt = Time.time + w.seconds;
            else if (waitingOn is IEnumerator nested && !(waitingOn is CustomYieldInstruction)) waitingOn = Start(nested);
        }

        bool Ready(bool endOfFrame)
        {
            switch (waitingOn)
            {
                case WaitForEndOfFrame _: return endOfFrame;
                case WaitForSeconds _: return !endOfFrame && Time.time >= resumeAt;
                case CustomYieldInstruction c: return !endOfFrame && !c.keepWaiting;
                case AsyncOperation a: return !endOfFrame && a.isDone;
                case Coroutine c: return !endOfFrame && c.done;
                default: return !endOfFrame && steppedFrame < Time.frameCount;
            }
        }

        internal static void Resume(bool endOfFrame)
        {
            foreach (Coroutine c in running.ToList())
                if (running.Contains(c) && c.Ready(endOfFrame))
                    c.Step();
        }

        internal static void StopAll() => running.Clear();
    }

    /// <summary>The host's side of the engine: one call plays one frame in the engine's order.</summary>
    public static class PlayerLoop
    {
        public static void Frame()
        {
            Time.frameCount++;
            List<MonoBehaviour> behaviours = Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.enabled).ToList();
            foreach (MonoBehaviour b in behaviours.Where(b => !b.started))
            {
                b.started = true;
                b.Message("Start");
            }
            foreach (MonoBehaviour b in behaviours)
                if (b.gameObject.activeInHierarchy && b.enabled)
                    b.Message("Update");
            Coroutine.Resume(false);
            Coroutine.Resume(true);
            SceneManager.EndOfFrame();
        }
    }

    public static class Time
    {
        public static int frameCount { get; internal set; }
        /// <summary>
        /// Fixed at 60 frames a second, so time and WaitForSeconds follow frames rather than the
        /// clock, unlike Unity.
        /// </summary>
        public static float deltaTime => 1f / 60;
        public static float time => frameCount / 60f;
    }

    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
    }

    public static class Input
    {
        /// <summary>Set by the host for the one frame in which mouse button 0 goes down.</summary>
        public static bool mousePressed;

        public static bool GetMouseButtonDown(int button) => button == 0 && mousePressed;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => max <= min ? min : random.Next(min, max);
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory only, so the values are lost when the run ends, unlike Unity, which saves
        /// them to disk.
        /// </summary>
        static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();
        public static IReadOnlyDictionary<string, object> All => values;
        public static string GetString(string key) => values.TryGetValue(key, out object v) && v is string s ? s : "";
        public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static float GetFloat(string key) => values.TryGetValue(key, out object v) && v is float f ? f : 0;
        public static void SetString(string key, string value) => values[key] = value;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
    }

    public static class Application
    {
        public static string persistentDataPath => Directory.CreateDirectory(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-persistent-data")).FullName;
    }

    public static class ScreenCapture
    {
        /// <summary>No renderer: writes a blank screen-sized PNG under persistentDataPath.</summary>
        public static void CaptureScreenshot(string filename)
        {
            // Written at once, while Unity writes the file only after the frame is rendered.
            string path = System.IO.Path.Combine(Application.persistentDataPath, filename);
            byte[] row = new byte[1 + Screen.width * 3];
            MemoryStream pixels = new MemoryStream();
            using (ZLibStream z = new ZLibStream(pixels, CompressionLevel.Optimal, true))
                for (int y = 0; y < Screen.height; y++) z.Write(row);
            byte[] header = new byte[13];
            System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian(header, Screen.width);
            System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), Screen.height);
            header[8] = 8;
            header[9] = 2;
            using FileStream file = File.Create(path);
            file.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            Chunk(file, "IHDR", header);
            Chunk(file, "IDAT", pixels.ToArray());
            Chunk(file, "IEND", new byte[0]);
            Console.WriteLine("[screen] captured " + path);
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] body = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            uint crc = 0xFFFFFFFF;
            foreach (byte b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320 & (0 - (crc & 1)));
            }
            byte[] n = new byte[4];
            System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian(n, data.Length);
            s.Write(n);
            s.Write(body);
            System.Buffers.Binary.BinaryPrimitives.WriteUInt32BigEndian(n, ~crc);
            s.Write(n);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal static List<GameObject> roots = new List<GameObject>();
        public string name { get; internal set; }

        public GameObject[] GetRootGameObjects() => roots.ToArray();

        /// <summary>Every object of the scene that is active in the hierarchy, parents first.</summary>
        internal static IEnumerable<GameObject> Active()
        {
            Stack<GameObject> todo = new Stack<GameObject>(roots.AsEnumerable().Reverse());
            List<GameObject> found = new List<GameObject>();
            while (todo.Count > 0)
            {
                GameObject o = todo.Pop();
                if (!o.activeSelf) continue;
                found.Add(o);
                foreach (Transform child in o.transform.children.AsEnumerable().Reverse()) todo.Push(child.gameObject);
            }
            return found;
        }
    }

    public static class SceneManager
    {
        static Scene active;
        static string pending;

        /// <summary>The host builds the new scene's objects here.</summary>
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName) => pending = sceneName;

        internal static void EndOfFrame()
        {
            if (pending == null) return;
            // Old objects are dropped with no OnDestroy sent, unlike Unity.
            Scene.roots = new List<GameObject>();
            Coroutine.StopAll();
            active = new Scene { name = pending };
            pending = null;
            Console.WriteLine("== scene " + active.name);
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }
    }
}
