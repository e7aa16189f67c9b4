// Stand-in for the Unity player itself: the player loop on simulated time, lifecycle messages, scenes and
// prefabs that a host registers, destroy, Instantiate's copy. Engine is the stand-in's own API for the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static int prefabDepth, deferDepth;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static string pendingScene;

        public static string currentScene;
        public static bool quitRequested;
        public static readonly List<string> log = new List<string>();
        public static readonly List<string> errors = new List<string>();
        // DOTween 之类的插件在每帧协程之后推进: (deltaTime, unscaledDeltaTime)
        public static event Action<float, float> TweenUpdate;
        public static event Action Resetting;

        internal class Invocation { public MonoBehaviour owner; public string method; public float at; }

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }
        public static void RegisterPrefab(string path, Func<GameObject> build) { prefabBuilders[path] = build; prefabs.Remove(path); }

        // 资源(prefab): 其中新建的物体都不在场景里, 不收消息, 也找不到
        public static GameObject Prefab(string name, Action<GameObject> build)
        {
            prefabDepth++;
            try { var go = new GameObject(name); build?.Invoke(go); return go; }
            finally { prefabDepth--; }
        }

        internal static GameObject LoadPrefab(string path)
        {
            if (prefabs.TryGetValue(path, out var go) && go != null) return go;
            if (!prefabBuilders.TryGetValue(path, out var build)) return null;
            prefabDepth++;
            try { go = build(); } finally { prefabDepth--; }
            prefabs[path] = go;
            return go;
        }

        public static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out var build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return;
            }
            foreach (var root in Roots().Where(r => !r.keep).ToArray()) DestroyNow(root);
            currentScene = name;
            deferDepth++;
            try { build(); } finally { deferDepth--; }
            Sync(Roots().ToArray());
        }

        public static void Reset()
        {
            // 像卸载场景一样销毁一切, 脚本借 OnDisable/OnDestroy 退订静态事件
            foreach (var root in Roots().ToArray()) DestroyNow(root);
            objects.Clear(); pendingDestroys.Clear(); coroutines.Clear(); invokes.Clear(); prefabs.Clear();
            log.Clear(); errors.Clear();
            pendingScene = null; currentScene = null; quitRequested = false; deferDepth = prefabDepth = 0;
            Time.Reset(); Input.Reset(); PlayerPrefs.Reload(); Physics.Reset(); Screen.orientation = ScreenOrientation.Portrait;
            AudioListener.volume = 1; AudioListener.pause = false; Microphone.level = 0;
            Resetting?.Invoke();
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames && !quitRequested; i++) Step();
        }

        // 一帧: Start, 物理, Update, Invoke, 协程, 补间, LateUpdate, 销毁, 换场景
        public static void Step()
        {
            Time.Advance();
            CallStarts();
            while (Time.timeScale > 0 && Time.fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f)
            {
                Time.fixedTime += Time.fixedDeltaTime;
                Time.inFixedStep = true;
                Broadcast("FixedUpdate");
                Physics.Simulate(Time.fixedDeltaTime);
                Time.inFixedStep = false;
            }
            Broadcast("Update");
            foreach (var inv in invokes.ToArray())
            {
                if (!invokes.Contains(inv) || Time.time + 1e-5f < inv.at) continue;
                invokes.Remove(inv);
                if (inv.owner) Call(inv.owner, inv.method, null);
            }
            foreach (var co in coroutines.ToArray())
            {
                if (co.done || co.lastFrame == Time.frameCount) continue;
                if (!co.owner || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
                if (co.Ready) co.Advance();
            }
            coroutines.RemoveAll(c => c.done);
            TweenUpdate?.Invoke(Time.deltaTime, Time.unscaledDeltaTime);
            Broadcast("LateUpdate");
            foreach (var d in pendingDestroys.ToArray())
                if (d.Value <= Time.time + 1e-5f) { pendingDestroys.Remove(d); DestroyNow(d.Key); }
            if (pendingScene != null) { string s = pendingScene; pendingScene = null; LoadScene(s); }
            Input.EndFrame();
        }

        static void CallStarts()
        {
            for (bool any = true; any;)
            {
                any = false;
                foreach (var b in Behaviours().ToArray())
                    if (!b.started && b.enabledState && !b.destroyed) { b.started = true; any = true; Call(b, "Start", null); }
            }
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            foreach (var go in objects.ToArray())
                foreach (var c in go.components.ToArray())
                    if (c is MonoBehaviour m) yield return m;
        }

        internal static void Broadcast(string message, object arg = null, bool startedOnly = true)
        {
            foreach (var b in Behaviours().ToArray())
                if (b.enabledState && !b.destroyed && (b.started || !startedOnly)) Call(b, message, arg);
        }

        public static void Quit()
        {
            Broadcast("OnApplicationQuit", null, false);
            quitRequested = true;
        }

        internal static void Register(GameObject go) { if (!go.isAsset) objects.Add(go); }
        internal static IEnumerable<GameObject> Roots() => objects.Where(g => g.transform.parentTransform == null);

        static void Subtree(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (var c in go.transform.children.ToArray()) Subtree(c.gameObject, list);
        }

        internal static void Sync(params GameObject[] roots)
        {
            if (deferDepth > 0) return;
            var all = new List<GameObject>();
            foreach (var r in roots) if (!r.isAsset && !r.destroyed) Subtree(r, all);
            foreach (var go in all)
                if (go.activeInHierarchy)
                    foreach (var c in go.components.ToArray())
                        if (c is MonoBehaviour b && !b.awoken && !b.destroyed) { b.awoken = true; Call(b, "Awake", null); }
            foreach (var go in all)
                foreach (var c in go.components.ToArray())
                {
                    if (!(c is MonoBehaviour b) || b.destroyed) continue;
                    bool on = b.awoken && b.enabled && go.activeInHierarchy;
                    if (on && !b.enabledState) { b.enabledState = true; Call(b, "OnEnable", null); }
                    else if (!on && b.enabledState)
                    {
                        b.enabledState = false;
                        if (!go.activeInHierarchy) coroutines.ForEach(co => { if (co.owner == b) co.done = true; });
                        Call(b, "OnDisable", null);
                    }
                }
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                var all = new List<GameObject>();
                Subtree(go, all);
                foreach (var g in all)
                    foreach (var c in g.components.ToArray())
                        if (c is MonoBehaviour b && b.enabledState) { b.enabledState = false; Call(b, "OnDisable", null); }
                foreach (var g in all)
                    foreach (var c in g.components.ToArray())
                        if (c is MonoBehaviour b && b.awoken) Call(b, "OnDestroy", null);
                go.transform.parentTransform?.children.Remove(go.transform);
                go.transform.parentTransform = null;
                foreach (var g in all)
                {
                    g.destroyed = true;
                    foreach (var c in g.components) c.destroyed = true;
                    objects.Remove(g);
                }
            }
            else if (obj is Component comp)
            {
                // Destroying a Transform is silently ignored here; Unity refuses it too but logs
                // an error telling the caller to destroy the GameObject instead.
                if (comp is Transform) return;
                if (comp is MonoBehaviour b)
                {
                    if (b.enabledState) { b.enabledState = false; Call(b, "OnDisable", null); }
                    if (b.awoken) Call(b, "OnDestroy", null);
                }
                comp.destroyed = true;
                comp.gameObject.components.Remove(comp);
            }
            else obj.destroyed = true;
            coroutines.ForEach(co => { if (!co.owner) co.done = true; });
            invokes.RemoveAll(i => !i.owner);
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + "." + name;
            if (methods.TryGetValue(key, out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            return methods[key] = m;
        }

        internal static void Call(Component c, string name, object arg)
        {
            var m = FindMethod(c.GetType(), name);
            if (m == null) return;
            var ps = m.GetParameters();
            // host 的 call 命令给的是文字
            if (arg is string text && ps.Length == 1 && ps[0].ParameterType != typeof(string) && ps[0].ParameterType.IsPrimitive)
                arg = Convert.ChangeType(text, ps[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture);
            object result;
            try { result = m.Invoke(c, ps.Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Report(e.InnerException); return; }
            // Any message method that returns IEnumerator is started as a coroutine here, Awake
            // and Update included, as long as the GameObject is active; Unity lets only Start and
            // some event messages be coroutines and logs an error for messages such as Update.
            if (result is IEnumerator routine && c is MonoBehaviour mb && mb.gameObject.activeInHierarchy) mb.StartCoroutine(routine);
        }

        internal static void Report(Exception e)
        {
            string text = e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace;
            errors.Add(text);
            Console.Error.WriteLine(text);
        }

        internal static Object LoadResource(string path, Type type)
        {
            if (type.IsAssignableFrom(typeof(GameObject)))
            {
                var prefab = LoadPrefab(path);
                if (prefab != null) return prefab;
            }
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                string dir = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", System.IO.Path.GetDirectoryName(path) ?? "");
                string file = System.IO.Directory.Exists(dir)
                    ? System.IO.Directory.GetFiles(dir, System.IO.Path.GetFileName(path) + ".*").FirstOrDefault() : null;
                if (file != null) return new TextAsset(System.IO.File.ReadAllText(file)) { name = System.IO.Path.GetFileName(path) };
            }
            // 缺少的美术资源: 空白的占位物, 名字是资源的名字
            if (typeof(AudioClip) == type || typeof(Sprite) == type || typeof(Texture2D) == type || typeof(Material) == type)
            {
                var placeholder = (Object)Activator.CreateInstance(type, true);
                placeholder.name = System.IO.Path.GetFileName(path);
                return placeholder;
            }
            return null;
        }

        // host 的输入
        public static void Press(float x, float y) => Input.Set(TouchPhase.Began, x, y);
        public static void Move(float x, float y) => Input.Set(TouchPhase.Moved, x, y);
        public static void Release(float x, float y) => Input.Set(TouchPhase.Ended, x, y);
        public static void PressKey(KeyCode key) => Input.keysDown.Add(key);
        public static IEnumerable<string> PrefsLines() => PlayerPrefs.Lines();
    }

    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public class WaitForSecondsRealtime : YieldInstruction { internal float seconds; public WaitForSecondsRealtime(float time) { seconds = time; } }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal string methodName;
        internal int lastFrame = -1;
        float until; bool realtime; Coroutine waitFor;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; stack.Push(routine); }

        internal bool Ready
        {
            get
            {
                if (waitFor != null) return waitFor.done;
                return (realtime ? Time.unscaledTime : Time.time) + 1e-5f >= until;
            }
        }

        internal void Advance()
        {
            lastFrame = Time.frameCount;
            waitFor = null; until = 0; realtime = false;
            while (!done)
            {
                var top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Engine.Report(e); done = true; return; }
                if (done) return;
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) done = true;
                    continue;
                }
                switch (top.Current)
                {
                    case IEnumerator nested: stack.Push(nested); continue;
                    case WaitForSeconds w: until = Time.time + w.seconds; break;
                    case WaitForSecondsRealtime r: until = Time.unscaledTime + r.seconds; realtime = true; break;
                    case Coroutine c: waitFor = c; break;
                }
                return;
            }
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
        /// <summary>
        /// Unity's TextAsset.bytes gives the file's raw bytes; here they are re-encoded from the
        /// text that File.ReadAllText decoded, so binary content and a byte-order mark are not
        /// returned as stored.
        /// </summary>
        public byte[] bytes => System.Text.Encoding.UTF8.GetBytes(text);
        public override string ToString() => text;
    }

    public static class Resources
    {
        public static Object Load(string path) => Engine.LoadResource(path, typeof(Object));
        public static Object Load(string path, Type type) => Engine.LoadResource(path, type);
        public static T Load<T>(string path) where T : Object => Engine.LoadResource(path, typeof(T)) as T;
    }
}
