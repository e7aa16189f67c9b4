// Stand-in for Unity's player services: Time, Input, Application, Screen, Debug, PlayerPrefs (in a file), JsonUtility.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        static float scaledDelta = Engine.FrameTime;
        internal static bool inFixedStep;
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float fixedTime { get; internal set; }
        public static int frameCount { get; private set; }
        public static float deltaTime => inFixedStep ? fixedDeltaTime : scaledDelta;
        public static float unscaledDeltaTime => Engine.FrameTime;

        internal static void Advance()
        {
            frameCount++;
            scaledDelta = Engine.FrameTime * timeScale;
            time += scaledDelta;
            unscaledTime += Engine.FrameTime;
        }
        internal static void Reset() { time = unscaledTime = fixedTime = 0; frameCount = 0; timeScale = 1; fixedDeltaTime = 0.02f; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public int fingerId;
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
        public int tapCount;
    }
    public enum KeyCode { None, Backspace = 8, Return = 13, Escape = 27, Space = 32, A = 97, D = 100, S = 115, W = 119, UpArrow = 273, DownArrow, RightArrow, LeftArrow, Mouse0 = 323 }

    public static class Input
    {
        static Touch? touch;
        static bool mouseDown, mouseHeld, mouseUp;
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static bool backButtonLeavesApp;
        public static bool multiTouchEnabled = true;
        public static Vector3 mousePosition { get; private set; }
        public static int touchCount => touch.HasValue ? 1 : 0;
        public static Touch[] touches => touch.HasValue ? new[] { touch.Value } : new Touch[0];
        /// <summary>
        /// The index is ignored and the single touch is returned; with no touch, reading the empty
        /// nullable throws, while Unity rejects any out-of-range index.
        /// </summary>
        public static Touch GetTouch(int index) => touch.Value;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        /// <summary>
        /// An axis missing from axes reads 0, where Unity throws for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0;

        internal static void Set(TouchPhase phase, float x, float y)
        {
            var p = new Vector2(x, y);
            Vector2 last = touch.HasValue ? touch.Value.position : p;
            touch = new Touch { position = p, deltaPosition = p - last, phase = phase, tapCount = 1 };
            mousePosition = p;
            if (phase == TouchPhase.Began) { mouseDown = true; mouseHeld = true; }
            if (phase == TouchPhase.Ended) { mouseUp = true; mouseHeld = false; }
        }
        internal static void EndFrame()
        {
            keysDown.Clear();
            mouseDown = mouseUp = false;
            if (touch.HasValue)
            {
                var t = touch.Value;
                if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) touch = null;
                else { t.phase = TouchPhase.Stationary; t.deltaPosition = Vector2.zero; touch = t; }
            }
        }
        internal static void Reset() { touch = null; mouseDown = mouseHeld = mouseUp = false; keysDown.Clear(); axes.Clear(); mousePosition = Vector3.zero; }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
    public enum SystemLanguage { Chinese = 6, English = 10, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42 }
    public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }
    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public static class Application
    {
        public static bool runInBackground;
        public static bool isPlaying => true;
        /// <summary>
        /// Always reports Android, whatever the host.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static string loadedLevelName => Engine.currentScene;
        public static SystemLanguage systemLanguage =>
            (Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("zh") ? SystemLanguage.ChineseSimplified : SystemLanguage.English;
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".program-games");
                Directory.CreateDirectory(path);
                return path;
            }
        }
        public static void LoadLevel(string name) { Engine.pendingScene = name; }
        public static void Quit() => Engine.Quit();
    }

    public static class Screen
    {
        public static ScreenOrientation orientation = ScreenOrientation.Portrait;
        public static int sleepTimeout;
        static bool Landscape => orientation == ScreenOrientation.LandscapeLeft || orientation == ScreenOrientation.LandscapeRight;
        /// <summary>
        /// Screen size is fixed at 720 by 1280, swapped in landscape, rather than being the
        /// device's real resolution.
        /// </summary>
        public static int width => Landscape ? 1280 : 720;
        public static int height => Landscape ? 720 : 1280;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            string text = message?.ToString() ?? "Null";
            Engine.log.Add(text);
            Console.WriteLine(text);
        }
        /// <summary>
        /// Warnings and errors go through Log with no severity mark, unlike Unity, which keeps them
        /// apart.
        /// </summary>
        public static void LogWarning(object message) => Log(message);
        public static void LogError(object message) => Log(message);
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string File => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (System.IO.File.Exists(File))
                    foreach (var line in System.IO.File.ReadAllLines(File))
                    {
                        var p = line.Split('\t');
                        if (p.Length < 3) continue;
                        string v = Uri.UnescapeDataString(p[2]);
                        values[Uri.UnescapeDataString(p[0])] = p[1] == "i" ? int.Parse(v) : p[1] == "f" ? (object)float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : v;
                    }
                return values;
            }
        }
        internal static void Reload() { values = null; }
        internal static IEnumerable<string> Lines() => Values.OrderBy(k => k.Key, StringComparer.Ordinal).Select(k => k.Key + " = " + k.Value);

        /// <summary>
        /// Every set writes the whole file at once, whereas Unity keeps changes in memory until
        /// Save or quit.
        /// </summary>
        static void Set(string key, object value) { Values[key] = value; Save(); }
        public static void Save()
        {
            System.IO.File.WriteAllLines(File, Values.Select(k => Uri.EscapeDataString(k.Key) + "\t" + (k.Value is int ? "i" : k.Value is float ? "f" : "s") + "\t"
                + Uri.EscapeDataString(k.Value is float f ? f.ToString("R", System.Globalization.CultureInfo.InvariantCulture) : k.Value.ToString())));
        }
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => Values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static bool HasKey(string key) => Values.ContainsKey(key);
    }

    public static class JsonUtility
    {
        static readonly Newtonsoft.Json.JsonSerializerSettings settings = new Newtonsoft.Json.JsonSerializerSettings
        {
            ContractResolver = new PublicFields()
        };
        class PublicFields : Newtonsoft.Json.Serialization.DefaultContractResolver
        {
            /// <summary>
            /// Only public instance fields are serialized, so private fields marked SerializeField
            /// are skipped, unlike Unity.
            /// </summary>
            protected override List<System.Reflection.MemberInfo> GetSerializableMembers(Type objectType) =>
                objectType.GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance).Cast<System.Reflection.MemberInfo>().ToList();
        }
        public static string ToJson(object obj, bool prettyPrint = false) =>
            Newtonsoft.Json.JsonConvert.SerializeObject(obj, prettyPrint ? Newtonsoft.Json.Formatting.Indented : Newtonsoft.Json.Formatting.None, settings);
        public static T FromJson<T>(string json) => Newtonsoft.Json.JsonConvert.DeserializeObject<T>(json, settings);
    }
}
