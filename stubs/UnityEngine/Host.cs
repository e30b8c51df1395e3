// Part of the stand-in for the Unity engine (a plain stand-in: renders nothing, plays no sound).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    // What Unity itself does: holds the scene, runs the life cycle and the frames, takes the host's input.
    public static class Host
    {
        internal static List<GameObject> roots = new List<GameObject>();
        internal static List<Object> pendingDestroy = new List<Object>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static List<string> sceneNames = new List<string>();
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string resourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
        internal static string activeScene = "";
        internal static string pendingScene;
        internal static bool building, loading, inFrame;
        internal static int frameCount;
        internal static double time;

        public static bool QuitRequested { get; set; }
        public static float DeltaTime { get; set; } = 1f / 30f;
        public static bool Editor { get => Application.isEditor; set => Application.isEditor = value; }

        public static void Reset(string dataPath, string resourcesPath = null)
        {
            foreach (var go in AllObjects()) MarkDestroyed(go);
            roots.Clear(); pendingDestroy.Clear(); coroutines.Clear(); prefabs.Clear();
            scenes.Clear(); sceneNames.Clear();
            activeScene = ""; pendingScene = null;
            building = loading = inFrame = false;
            frameCount = 0; time = 0;
            QuitRequested = false;
            DeltaTime = 1f / 30f;
            Screen.width = 1280; Screen.height = 720;
            AudioListener.volume = 1f;
            Application.isEditor = false;
            Input.Clear();
            Host.resourcesPath = resourcesPath ?? Path.Combine(AppContext.BaseDirectory, "Resources");
            Directory.CreateDirectory(dataPath);
            Application.persistentDataPath = dataPath;
            PlayerPrefs.Load();
        }

        public static void SetScreen(int w, int h) { Screen.width = w; Screen.height = h; }

        public static void RegisterScene(string name, Action build)
        {
            if (!scenes.ContainsKey(name)) sceneNames.Add(name);
            scenes[name] = build;
        }

        public static void LoadScene(string name)
        {
            if (!scenes.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' is not registered.");
            // Called outside a frame, this builds the scene before it returns, while Unity always
            // finishes a LoadScene in the next frame. Called inside a frame or a load, it only
            // queues the name in pendingScene, and the scene is built after the frame ends.
            if (inFrame || loading) pendingScene = name;
            else LoadNow(name);
        }

        internal static string SceneName(int index) => index >= 0 && index < sceneNames.Count ? sceneNames[index] : null;
        internal static bool HasScene(string name) => name != null && scenes.ContainsKey(name);

        public static void RegisterPrefab(string path, GameObject prefab)
        {
            var t = prefab.transform;
            if (t.m_parent != null) { t.m_parent.children.Remove(t); t.m_parent = null; }
            roots.Remove(prefab);
            prefab.isPrefab = true;
            prefabs[path] = prefab;
            Sync(prefab);
        }

        public static void SetMouse(Vector3 position, bool held) { Input.mouse = position; Input.mouseHeld = held; }
        public static void SetTouches(params Touch[] touches) => Input.touches = touches == null ? new Touch[0] : (Touch[])touches.Clone();
        public static void PressKey(KeyCode k) => Input.keysPressed.Add(k);

        public static IEnumerable<GameObject> AllObjects()
        {
            var list = new List<GameObject>();
            foreach (var r in roots) Collect(r, list);
            return list;
        }

        static void Collect(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (var c in go.transform.children) Collect(c.gameObject, list);
        }

        public static GameObject FindAny(string name)
        {
            foreach (var go in AllObjects()) if (go.name == name) return go;
            return null;
        }

        public static void Frame()
        {
            inFrame = true;
            frameCount++;
            time += DeltaTime;
            Input.keysUp = new HashSet<KeyCode>(Input.keysPressed);
            Input.keysPressed.Clear();
            try
            {
                var scripts = new List<MonoBehaviour>();
                foreach (var go in AllObjects())
                    foreach (var c in go.components)
                        if (c is MonoBehaviour mb) scripts.Add(mb);
                foreach (var mb in scripts)
                    if (!mb.destroyed && mb.onEnabled && !mb.started) { mb.started = true; Reflect.Call(mb, "Start"); }
                foreach (var mb in scripts)
                    if (!mb.destroyed && mb.onEnabled && mb.started) Reflect.Call(mb, "Update");
                foreach (var co in coroutines.ToArray())
                {
                    if (co.done || co.lastFrame == frameCount || time < co.waitUntil - 1e-6) continue;
                    if (co.waitFor != null && !co.waitFor.done) continue;
                    Step(co);
                }
                ProcessDestroys();
            }
            finally
            {
                Input.prevHeld = Input.Held;
                Input.keysUp.Clear();
                inFrame = false;
            }
            if (pendingScene != null) LoadNow(pendingScene);
        }

        // ---- life cycle ----

        internal static void Sync(GameObject go)
        {
            if (building || go.destroyed) return;
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour mb) SyncScript(mb);
            foreach (var child in go.transform.children.ToArray()) Sync(child.gameObject);
        }

        // Brings one script in line with its object's state: Awake once when first active, OnEnable/OnDisable on change.
        internal static void SyncScript(MonoBehaviour mb)
        {
            if (building || mb.destroyed) return;
            if (!mb.gameObject.activeInHierarchy)
            {
                mb.StopAllCoroutines();
                if (mb.onEnabled) { mb.onEnabled = false; Reflect.Call(mb, "OnDisable"); }
                return;
            }
            if (!mb.awoken)
            {
                mb.awoken = true;
                Reflect.Call(mb, "Awake");
            }
            bool want = !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;
            if (want && !mb.onEnabled) { mb.onEnabled = true; Reflect.Call(mb, "OnEnable"); }
            else if (!want && mb.onEnabled) { mb.onEnabled = false; Reflect.Call(mb, "OnDisable"); }
        }

        // ---- coroutines ----

        internal static void Step(Coroutine co)
        {
            co.lastFrame = frameCount;
            co.waitUntil = 0;
            co.waitFor = null;
            while (!co.done)
            {
                if (co.stack.Count == 0) { StopRoutine(co); return; }
                var top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch { StopRoutine(co); throw; }
                if (co.done) return;
                if (!more) { co.stack.Pop(); continue; }
                switch (top.Current)
                {
                    case WaitForSeconds w: co.waitUntil = time + w.seconds; return;
                    case Coroutine c: if (c.done) continue; co.waitFor = c; return;
                    case IEnumerator e: co.stack.Push(e); continue;
                    // Any other yielded value, null included, just waits for the next Frame call.
                    // Unity gives yield instructions such as WaitForEndOfFrame their own timing.
                    default: return;
                }
            }
        }

        internal static void StopRoutine(Coroutine co)
        {
            co.done = true;
            coroutines.Remove(co);
        }

        // ---- destroying ----

        static void ProcessDestroys()
        {
            while (pendingDestroy.Count > 0)
            {
                var list = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (var o in list) DestroyNow(o);
            }
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                var objs = new List<GameObject>();
                Collect(go, objs);
                var scripts = new List<MonoBehaviour>();
                foreach (var g in objs)
                    foreach (var c in g.components)
                        if (c is MonoBehaviour mb) scripts.Add(mb);
                foreach (var mb in scripts)
                {
                    mb.StopAllCoroutines();
                    if (mb.onEnabled && !mb.destroyed) { mb.onEnabled = false; Reflect.Call(mb, "OnDisable"); }
                }
                foreach (var mb in scripts)
                    if (mb.awoken && !mb.destroyed) Reflect.Call(mb, "OnDestroy");
                var t = go.transform;
                if (t.m_parent != null) t.m_parent.children.Remove(t);
                else roots.Remove(go);
                MarkDestroyed(go);
            }
            else if (o is Transform) Debug.LogError("Destroying the transform component is not permitted.");
            else if (o is Component comp)
            {
                if (comp is MonoBehaviour mb)
                {
                    mb.StopAllCoroutines();
                    if (mb.onEnabled) { mb.onEnabled = false; Reflect.Call(mb, "OnDisable"); }
                    if (mb.awoken) Reflect.Call(mb, "OnDestroy");
                }
                comp.gameObject.components.Remove(comp);
                comp.destroyed = true;
            }
            else o.destroyed = true;
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (var c in go.components) c.destroyed = true;
            foreach (var child in go.transform.children) MarkDestroyed(child.gameObject);
        }

        // ---- scenes ----

        static void LoadNow(string name)
        {
            loading = true;
            try
            {
                while (name != null)
                {
                    pendingScene = null;
                    ProcessDestroys();
                    foreach (var root in roots.ToArray()) DestroyNow(root);
                    roots.Clear(); pendingDestroy.Clear(); coroutines.Clear();
                    activeScene = name;
                    building = true;
                    try { scenes[name](); }
                    finally { building = false; }
                    foreach (var root in roots.ToArray()) Sync(root);
                    name = pendingScene;
                }
            }
            finally { loading = false; }
        }
    }

    public static class Time
    {
        /// <summary>
        /// A fixed step set through Host.DeltaTime, 1/30 s unless changed, not the measured length
        /// of the last frame as in Unity.
        /// </summary>
        public static float deltaTime => Host.DeltaTime;
        /// <summary>
        /// Moves forward by that step on each Host.Frame call, not with the wall clock.
        /// </summary>
        public static float time => (float)Host.time;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message == null ? "Null" : message.ToString());
        /// <summary>
        /// LogWarning and LogError print exactly like Log, with no level mark, while Unity keeps
        /// the three log types apart.
        /// </summary>
        public static void LogWarning(object message) => Log(message);
        public static void LogError(object message) => Log(message);
    }

    public static class Application
    {
        public static string persistentDataPath { get; internal set; }
        public static bool isEditor { get; internal set; }
        /// <summary>
        /// Only sets Host.QuitRequested for the host to act on, while Unity's player quits itself.
        /// </summary>
        public static void Quit() => Host.QuitRequested = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Host.activeScene };

        public static void LoadScene(string sceneName)
        {
            if (!Host.HasScene(sceneName)) { Debug.LogError("Scene '" + sceneName + "' couldn't be loaded: it is not registered."); return; }
            Host.LoadScene(sceneName);
        }

        public static void LoadScene(int sceneBuildIndex) => LoadScene(Host.SceneName(sceneBuildIndex));
    }
}
