// Stand-in for the Unity engine (UnityEngine.dll), so that the game's scripts run outside Unity: objects
// in a hierarchy, message methods found by name, coroutines and Invoke on game time, 2D trigger boxes,
// touches and keys that the player feeds, PlayerPrefs in a file. Nothing is drawn.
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
        internal bool destroyed;

        static bool Dead(Object o) { return (object)o == null || o.destroyed; }
        public static bool operator ==(Object a, Object b) { return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o && this == o; }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Destruction is immediate here and sends neither OnDisable nor OnDestroy. Destroying a
        /// GameObject leaves its children in the scene, unlike Unity, which removes them at the end
        /// of the frame together with the object.
        /// </summary>
        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            if (obj is Component c) c.gameObject.components.Remove(c);
            if (obj is GameObject go)
            {
                Engine.objects.Remove(go);
                go.components.ForEach(c => c.destroyed = true);
            }
        }

        public static void DontDestroyOnLoad(Object target) { }

        public static Object FindObjectOfType(Type type)
        {
            return Engine.objects.SelectMany(go => go.components).FirstOrDefault(type.IsInstanceOfType);
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        public Transform transform;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }

        /// <summary>
        /// Only the object's name is compared here; a path with slashes matches nothing, unlike
        /// Unity's Find.
        /// </summary>
        public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy); }

        public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            if (Engine.loaded && c is MonoBehaviour b && activeInHierarchy) Engine.Enable(b);
            return c;
        }

        public void SetActive(bool value)
        {
            List<MonoBehaviour> before = Engine.Behaviours();
            activeSelf = value;
            if (Engine.loaded) Engine.Switch(before);
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToArray()) Engine.Send(c, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public Renderer renderer { get { return gameObject.renderer; } }
        public AudioSource audio { get { return gameObject.audio; } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        /// <summary>
        /// A coroutine here keeps running after its object is deactivated or destroyed, whereas
        /// Unity stops it. A yield that is not WaitForSeconds resumes with the next frame's due
        /// timers.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
                Engine.After(routine.Current is WaitForSeconds w ? w.seconds : 0, () => StartCoroutine(routine));
        }

        public void Invoke(string methodName, float time) { Engine.After(time, () => Engine.Send(this, methodName)); }
    }

    /// <summary>
    /// The player's handle on the engine: load the scene built in code, run a frame, broadcast a message.
    /// </summary>
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static bool loaded;
        static List<(float due, Action act)> timers = new List<(float, Action)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>Drops the scene and the game time, before a scene is built anew.</summary>
        public static void Reset()
        {
            objects.ToList().ForEach(Object.Destroy);
            timers.Clear();
            touching.Clear();
            loaded = Application.quit = false;
            Time.time = 0;
            Input.Release();
            Input.Advance();
        }

        /// <summary>The scene's fields are set: each active behaviour gets Awake, OnApplicationPause(false) and OnEnable.</summary>
        public static void Load()
        {
            loaded = true;
            Switch(new List<MonoBehaviour>());
        }

        public static void Frame()
        {
            Time.time += Time.deltaTime;
            var due = timers.Where(t => t.due <= Time.time).ToList();
            Triggers();
            List<MonoBehaviour> live = Behaviours();
            foreach (MonoBehaviour b in live.Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (MonoBehaviour b in live)
                if (!b.destroyed && b.gameObject.activeInHierarchy) Send(b, "Update");
            foreach (var t in due)
            {
                timers.Remove(t);
                t.act();
            }
            Broadcast("OnGUI");
            Input.Advance();
        }

        public static void Broadcast(string message, object arg = null)
        {
            foreach (MonoBehaviour b in Behaviours()) Send(b, message, arg);
        }

        internal static void After(float seconds, Action act) { timers.Add((Time.time + seconds, act)); }

        internal static List<MonoBehaviour> Behaviours()
        {
            return objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components).OfType<MonoBehaviour>().ToList();
        }

        internal static void Switch(List<MonoBehaviour> before)
        {
            List<MonoBehaviour> after = Behaviours();
            foreach (MonoBehaviour b in before.Except(after)) Send(b, "OnDisable");
            foreach (MonoBehaviour b in after.Except(before)) Enable(b);
        }

        internal static void Enable(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
                // As Unity does, an object that starts is told that the app is not paused.
                Send(b, "OnApplicationPause", false);
            }
            Send(b, "OnEnable");
        }

        /// <summary>Calls the message method by name, private too; one that takes no parameter is called without it.</summary>
        internal static void Send(Component c, string message, object arg = null)
        {
            MethodInfo m = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try { m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
        }

        static void Triggers()
        {
            // Any two overlapping boxes touch here, even those on one object's children, and no
            // Rigidbody2D is needed, unlike Unity. Size ignores scale and rotation.
            List<Collider2D> boxes = objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components).OfType<Collider2D>().ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                    if (boxes[i].Overlaps(boxes[j])) now.Add((boxes[i], boxes[j]));
            foreach (var p in now.Except(touching)) Touch(p, "OnTriggerEnter2D");
            foreach (var p in touching.Except(now))
                if (boxes.Contains(p.Item1) && boxes.Contains(p.Item2)) Touch(p, "OnTriggerExit2D");
            touching = now;
        }

        static void Touch((Collider2D a, Collider2D b) p, string message)
        {
            p.a.gameObject.SendMessage(message, p.b);
            p.b.gameObject.SendMessage(message, p.a);
        }
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = new Quaternion(0, 0, 0, 1);

        public Vector3 position
        {
            // Only positions are added here; a parent's scale and rotation do not affect the
            // child, unlike Unity.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public void Translate(float x, float y, float z) { localPosition += new Vector3(x, y, z); }
    }

    /// <summary>A 2D trigger box of size, centred on its object.</summary>
    public class Collider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);

        internal bool Overlaps(Collider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            return Math.Abs(a.x - b.x) * 2 < size.x + other.size.x && Math.Abs(a.y - b.y) * 2 < size.y + other.size.y;
        }
    }

    public class Camera : Component
    {
        /// <summary>
        /// Unity's default orthographic size is 5. Camera.main here is the first camera found
        /// rather than one tagged MainCamera.
        /// </summary>
        public float orthographicSize = 8;

        public static Camera main { get { return (Camera)FindObjectOfType(typeof(Camera)); } }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = 2 * orthographicSize / Screen.height;
            return new Vector3(transform.position.x + (position.x - Screen.width / 2f) * unit,
                transform.position.y + (position.y - Screen.height / 2f) * unit, 0);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed here, so touch points and ScreenToWorldPoint always use 480 by
        /// 800.
        /// </summary>
        public static int width = 480;
        public static int height = 800;
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w); }
    }

    public struct Rect
    {
        /// <summary>
        /// The rectangle's arguments are ignored; the stub's GUI.Button never reads its position.
        /// </summary>
        public Rect(float x, float y, float width, float height) { }
    }

    public static class Time
    {
        /// <summary>
        /// Each frame advances game time by exactly 1/60 second, whatever the real elapsed time.
        /// </summary>
        public static float deltaTime = 1f / 60;
        public static float time;
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static int Range(int min, int max) { return random.Next(min, max); }
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { LeftArrow, RightArrow, Escape }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        static List<Touch> touches = new List<Touch>();
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

        /// <summary>The player's fingers go down at these screen points and stay until Release.</summary>
        public static void Press(params Vector2[] fingers)
        {
            // Each press replaces every finger that was down before.
            touches = fingers.Select(p => new Touch { position = p, phase = TouchPhase.Began }).ToList();
        }

        public static void Press(KeyCode key)
        {
            held.Add(key);
            down.Add(key);
        }

        public static void Release()
        {
            touches = touches.Select(t => new Touch { position = t.position, phase = TouchPhase.Ended }).ToList();
            up.UnionWith(held);
            held.Clear();
        }

        internal static void Advance()
        {
            touches = touches.Where(t => t.phase != TouchPhase.Ended)
                .Select(t => new Touch { position = t.position, phase = TouchPhase.Stationary }).ToList();
            down.Clear();
            up.Clear();
        }
    }

    /// <summary>Kept in a file that lasts between runs, one key=value a line.</summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// The values are kept in a text file in the working directory, and only ints are
        /// supported.
        /// </summary>
        public static string path = "PlayerPrefs.txt";

        static Dictionary<string, int> Read()
        {
            return File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                : new Dictionary<string, int>();
        }

        public static int GetInt(string key, int defaultValue = 0) { return Read().TryGetValue(key, out int v) ? v : defaultValue; }

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> prefs = Read();
            prefs[key] = value;
            File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    public class AudioClip : Object
    {
        public float length = 1;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    /// <summary>A sound that starts prints its clip's name, unless the listener's volume is 0.</summary>
    public class AudioSource : Component
    {
        public AudioClip clip;
        float end = -1;

        public bool isPlaying { get { return Time.time < end; } }

        public void Play()
        {
            end = Time.time + clip.length;
            Sound(clip);
        }

        public void Stop() { end = -1; }

        public void PlayOneShot(AudioClip clip) { Sound(clip); }

        static void Sound(AudioClip clip)
        {
            if (AudioListener.volume != 0) Debug.Log("sound " + clip.name);
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class MeshRenderer : Renderer { }

    /// <summary>Nothing is drawn.</summary>
    public class ParticleSystem : Component
    {
        /// <summary>
        /// Playing does nothing here.
        /// </summary>
        public void Play() { }
    }

    public class Texture2D : Object { }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class GUI
    {
        /// <summary>The button that the player presses in this OnGUI pass.</summary>
        public static string pressed;

        /// <summary>
        /// True only for the button whose text matches the press set by the player for this pass.
        /// </summary>
        public static bool Button(Rect position, string text) { return text == pressed; }
    }

    public static class Application
    {
        public static bool quit;
        public static void Quit() { quit = true; }
    }
}
