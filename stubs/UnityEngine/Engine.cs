// Stand-in for the Unity engine's player loop, driven one frame at a time by the host (example/,
// tests/): Awake, Start, FixedUpdate and 2D physics, Update, coroutines; the device log; input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        static List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
        static bool loaded;
        static float fixedTime;
        /// <summary>Every line written to the device log: what the player hears or feels, or what leaves the app.</summary>
        public static readonly List<string> Log = new List<string>();
        /// <summary>Exceptions thrown by the scripts; the engine logs them and goes on, as Unity does.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        public static Action<string> OnLog;
        public static bool Quit;

        public static void Reset(int seed, string prefsFile)
        {
            objects.Clear(); scripts.Clear(); coroutines.Clear(); Log.Clear(); Errors.Clear();
            loaded = Quit = false;
            OnLog = null;
            fixedTime = 0;
            Time.time = Time.unscaledTime = Time.deltaTime = Time.unscaledDeltaTime = 0;
            Time.timeScale = 1;
            Random.InitState(seed);
            PlayerPrefs.Open(prefsFile);
            Input.touches.Clear();
            Input.mouse = Input.mouseBefore = false;
            Input.keys.Clear();
            Social.Active = new SocialPlatforms.Local();
            GooglePlayGames.PlayGamesPlatform.scores.Clear();
            RewardBasedVideoAd.instance = null;
            Physics2D.touching.Clear();
        }

        public static void Device(string line)
        {
            Log.Add(line);
            OnLog?.Invoke(line);
        }

        public static GameObject Prefab(GameObject go)
        {
            go.prefab = true;
            return go;
        }

        public static IEnumerable<T> Find<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>());

        /// <summary>The scene is built: Awake runs on its active objects.</summary>
        public static void Load()
        {
            loaded = true;
            Wake();
        }

        internal static void Wake()
        {
            if (!loaded) return;
            foreach (var mb in scripts.ToList())
                if (!mb.awoken && mb.gameObject.activeInHierarchy)
                {
                    mb.awoken = true;
                    Call(mb, "Awake");
                }
        }

        public static void Frame()
        {
            // Every frame advances exactly 1/60 s of unscaled time, unlike Unity, where deltaTime
            // follows the real time each frame took.
            Time.unscaledDeltaTime = 1f / 60f;
            Time.unscaledTime += Time.unscaledDeltaTime;
            Time.deltaTime = Time.unscaledDeltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Wake();
            foreach (var mb in scripts.ToList()) StartOnce(mb);
            for (fixedTime += Time.deltaTime; fixedTime >= Physics2D.Step; fixedTime -= Physics2D.Step)
            {
                foreach (var mb in scripts.ToList()) if (mb.isActiveAndEnabled) Call(mb, "FixedUpdate");
                Physics2D.Simulate();
            }
            foreach (var mb in scripts.ToList())
                if (StartOnce(mb)) Call(mb, "Update");
            foreach (var c in coroutines.ToList())
                if (!c.owner.gameObject.activeInHierarchy || !Resume(c.routine)) coroutines.Remove(c);
            Input.mouseBefore = Input.mouse;
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds * 60); i++) Frame();
        }

        static bool StartOnce(MonoBehaviour mb)
        {
            if (!mb.isActiveAndEnabled) return false;
            if (!mb.started)
            {
                mb.started = true;
                Call(mb, "Start");
            }
            return mb.isActiveAndEnabled;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (Resume(routine)) coroutines.Add((owner, routine));
        }

        static bool Resume(IEnumerator routine)
        {
            // Only WaitForSecondsRealtime delays a coroutine here; any other yielded value resumes
            // it on the next frame, whereas Unity also honours waits such as WaitForSeconds.
            if (routine.Current is WaitForSecondsRealtime w && Time.unscaledTime < w.until) return true;
            try { return routine.MoveNext(); }
            catch (Exception e) { Fail(e); return false; }
        }

        /// <summary>Calls a script's method by name, private ones too, as the engine does; an exception is logged.</summary>
        public static void Call(object target, string method, params object[] args)
        {
            MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null) Call(() => m.Invoke(target, args));
        }

        /// <summary>Runs the host's call into the scripts, such as a button's; an exception is logged.</summary>
        public static void Call(Action action)
        {
            try { action(); }
            catch (Exception e) { Fail(e is TargetInvocationException t ? t.InnerException : e); }
        }

        static void Fail(Exception e)
        {
            Errors.Add(e);
            Console.Error.WriteLine(e);
        }

        public static void Touch(Vector2? position)
        {
            Input.touches.Clear();
            if (position != null) Input.touches.Add(new Touch { position = position.Value });
        }

        public static void Mouse(bool pressed, Vector3 position)
        {
            Input.mouse = pressed;
            Input.mousePosition = position;
        }

        public static void Key(string key, bool held)
        {
            if (held) Input.keys.Add(key);
            else Input.keys.Remove(key);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public class WaitForSecondsRealtime
    {
        internal readonly float until;
        public WaitForSecondsRealtime(float time) => until = Time.unscaledTime + time;
    }

    public struct Touch
    {
        public Vector2 position;
    }

    public static class Input
    {
        internal static readonly List<Touch> touches = new List<Touch>();
        internal static readonly HashSet<string> keys = new HashSet<string>();
        internal static bool mouse, mouseBefore;

        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// Only button 0 is modelled; buttons 1 and 2 always answer false here, unlike Unity.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mouse && !mouseBefore;
        public static bool GetMouseButtonUp(int button) => button == 0 && !mouse && mouseBefore;
        public static bool GetKey(string name) => keys.Contains(name);
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1080 by 1920 screen, unlike Unity, which reports the real display size.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    /// <summary>An orthographic camera: its view is orthographicSize half-height around its position.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>
        /// The first camera on an active object, enabled or not and whatever its tag, whereas
        /// Unity's Camera.main needs an enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => Engine.Find<Camera>().FirstOrDefault();

        /// <summary>
        /// The camera's rotation is ignored and the z given is returned as the world z, whereas
        /// Unity treats z as a distance in front of the camera.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unitsPerPixel = 2 * orthographicSize / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * unitsPerPixel, c.y + (p.y - Screen.height / 2f) * unitsPerPixel, p.z);
        }
    }
}
