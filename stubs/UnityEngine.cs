// A stand-in for the Unity engine, not Unity: only the UnityEngine members that src/ calls, plus the
// player loop, clock, screen and input that the Unity player supplies. Nothing is drawn or heard:
// each outward effect is a line on standard output with the clock's time.
using System.Collections;
using System.Reflection;

namespace UnityEngine {
    public class Texture { }
    public class AudioClip { }
    public class GUIStyle { }

    public class GUISkin {
        public GUIStyle[] customStyles;
    }

    public enum KeyCode { Escape }
    public enum RigidbodyConstraints { None }
    public enum ForceMode { Acceleration }
    public enum AndroidActivityIndicatorStyle { Large }

    public record struct Rect(float x, float y, float width, float height);

    public record struct Vector3(float x, float y, float z) {
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public class GameObject {
        internal static readonly List<GameObject> all = new List<GameObject>();
        readonly List<Component> components = new List<Component>();
        public string name;
        public bool activeSelf = true;

        public GameObject(string name) {
            this.name = name;
            all.Add(this);
        }

        public T AddComponent<T>() where T : Component, new() {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        internal IEnumerable<MonoBehaviour> behaviours => components.OfType<MonoBehaviour>();

        public void SetActive(bool value) {
            activeSelf = value;
            PlayerLoop.log(name + " SetActive " + value);
        }
    }

    public class Component {
        public GameObject gameObject;
        public Rigidbody rigidbody => gameObject.GetComponent<Rigidbody>();
        public AudioSource audio => gameObject.GetComponent<AudioSource>();
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        internal static readonly List<(IEnumerator routine, double wake)> routines = new List<(IEnumerator, double)>();
        internal bool started;

        // Runs the routine to its first yield now; the player loop resumes it once its wait is over.
        public void StartCoroutine(IEnumerator routine) {
            run(routine);
        }

        static void run(IEnumerator routine) {
            if (routine.MoveNext()) routines.Add((routine, PlayerLoop.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        internal static void resume() {
            foreach (var due in routines.Where(r => r.wake <= PlayerLoop.time).ToList()) {
                routines.Remove(due);
                run(due.routine);
            }
        }

        public static void print(object message) {
            PlayerLoop.log(message?.ToString());
        }
    }

    public record WaitForSeconds(float seconds);

    public class Rigidbody : Component {
        public RigidbodyConstraints constraints;
        public Vector3 velocity;
        Vector3 force;

        // Acceleration only: mass plays no part, and pushes wait for the next physics step.
        public void AddForce(Vector3 force, ForceMode mode) {
            this.force += force;
        }

        internal void step() {
            velocity += force * PlayerLoop.fixedDeltaTime;
            force = default;
        }
    }

    public class AudioSource : Behaviour {
        public void PlayOneShot(AudioClip clip, float volumeScale) {
            if (enabled) PlayerLoop.log(gameObject.name + " PlayOneShot " + volumeScale);
        }
    }

    public static class AudioListener {
        public static float volume = 1;
    }

    public static class Screen {
        public static int width = 1280, height = 720;
    }

    public static class Input {
        public static KeyCode? key;
        // The click of this frame, in GUI pixels from the top left.
        public static (float x, float y)? click;

        public static bool GetKeyDown(KeyCode code) => key == code;
    }

    public static class GUI {
        public static GUISkin skin;

        public static void DrawTexture(Rect position, Texture image) { }

        public static bool Button(Rect position, object content, GUIStyle style) =>
            Input.click is (float x, float y) && x >= position.x && x < position.x + position.width && y >= position.y && y < position.y + position.height;
    }

    // Kept as key=value lines in a text file: read on first use, written by Save.
    public static class PlayerPrefs {
        static string file = "PlayerPrefs.txt";
        static Dictionary<string, string> prefs;

        public static string path {
            get => file;
            set { file = value; prefs = null; }
        }

        static Dictionary<string, string> all => prefs ??= File.Exists(file)
            ? File.ReadLines(file).Select(line => line.Split('=', 2)).ToDictionary(pair => pair[0], pair => pair[1])
            : new Dictionary<string, string>();

        public static string GetString(string key) => all.GetValueOrDefault(key, "");

        public static void SetString(string key, string value) {
            all[key] = value;
        }

        public static void Save() {
            File.WriteAllLines(file, all.Select(pair => pair.Key + "=" + pair.Value));
        }
    }

    public static class Application {
        public static int loadedLevel;
        public static bool quitRequested;
        // Set by the host: builds a level's objects, as the editor's scenes would.
        public static Action<int> levelBuilder;
        internal static int? pending;

        public static void LoadLevel(int index) {
            pending = index;
        }

        public static void Quit() {
            quitRequested = true;
            PlayerLoop.log("Quit");
        }
    }

    public static class Handheld {
        static AndroidActivityIndicatorStyle? style;

        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle value) {
            style = value;
        }

        public static void StartActivityIndicator() {
            PlayerLoop.log("activity indicator " + style);
        }
    }

    public static class PlayerLoop {
        public static double time, fixedTime;
        public const float fixedDeltaTime = 0.02f;

        // Runs one frame: Start once, FixedUpdate and a physics step per 0.02 s passed, Update and OnGUI
        // on each enabled behaviour of an active object, due coroutines; then input is forgotten
        // and a pending level is loaded.
        public static void frame(float seconds) {
            time += seconds;
            call("Start");
            for (; fixedTime + fixedDeltaTime <= time; fixedTime += fixedDeltaTime) {
                call("FixedUpdate");
                foreach (var o in GameObject.all) o.GetComponent<Rigidbody>()?.step();
            }
            call("Update");
            call("OnGUI");
            MonoBehaviour.resume();
            Input.key = null;
            Input.click = null;
            if (Application.pending is int level) {
                Application.pending = null;
                GameObject.all.Clear();
                MonoBehaviour.routines.Clear();
                Application.loadedLevel = level;
                log("LoadLevel " + level);
                Application.levelBuilder?.Invoke(level);
            }
        }

        static void call(string method) {
            foreach (var b in GameObject.all.SelectMany(o => o.behaviours).ToList()) {
                if (!b.gameObject.activeSelf || !b.enabled || b.started == (method == "Start")) continue;
                b.started = true;
                var found = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (found?.Invoke(b, null) is IEnumerator routine) b.StartCoroutine(routine);
            }
        }

        internal static void log(string line) {
            Console.WriteLine($"{time:0.00} {line}");
        }
    }
}
