// Stand-in for the Unity engine's player loop and scene manager: one static world of GameObjects,
// woken, started, updated and unloaded in Unity's order, a frame of 1/60 s each time the host asks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class World
    {
        internal const BindingFlags Flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static int sceneIndex, pendingScene = -1;

        // The builders of the scenes by build index, registered by the host.
        public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        // Runs each frame after the coroutines, as a tween engine's own Update would.
        public static event Action tick;
        public static int frameCount { get; private set; }

        internal static object Invoke(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }

        internal static object Call(MonoBehaviour b, string name)
        {
            MethodInfo m;
            if (!methods.TryGetValue((b.GetType(), name), out m))
                methods[(b.GetType(), name)] = m = b.GetType().GetMethod(name, Flags, null, Type.EmptyTypes, null);
            return m == null ? null : Invoke(b, m, null);
        }

        internal static Coroutine Start(MonoBehaviour owner, string name, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, name = name, routine = routine, startFrame = frameCount };
            routines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            bool more = false;
            try { more = c.routine.MoveNext(); }
            finally { if (!more) c.done = true; }
            if (!more) return;
            object y = c.routine.Current;
            c.resumeAt = (y is WaitForSeconds) ? Time.time + ((WaitForSeconds)y).seconds : 0f;
            c.endOfFrame = y is WaitForEndOfFrame;
        }

        internal static void StopAll(MonoBehaviour owner, bool invokes)
        {
            foreach (Coroutine c in routines)
                if (c.owner == owner && (invokes || !c.isInvoke)) c.done = true;
        }

        internal static void Wake(GameObject go)
        {
            if (go.woken || !go.activeSelf || go.destroyed) return;
            go.woken = true;
            foreach (MonoBehaviour b in go.Behaviours())
            {
                Call(b, "Awake");
                // OnEnable runs here whether or not the behaviour is enabled, unlike Unity, which
                // calls it only on enabled behaviours; Awake runs either way, as in Unity.
                Call(b, "OnEnable");
            }
        }

        public static void WakeAll()
        {
            foreach (GameObject go in objects.ToArray()) Wake(go);
        }

        internal static GameObject Clone(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(parent == null ? src.name + "(Clone)" : src.name);
            go.tag = src.tag;
            go.SetActive(src.activeSelf);
            go.transform.parent = parent;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localScale = src.transform.localScale;
            go.transform.localEulerAngles = src.transform.localEulerAngles;
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType());
                n.gameObject = go;
                go.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in src.transform.children) Clone(child.gameObject, go.transform, map);
            if (parent != null) return go;
            // Fields are copied once the whole copy stands, references inside the prefab pointing at the copy.
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (!(pair.Key is Component) || pair.Key is Transform) continue;
                for (Type t = pair.Key.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(Flags | BindingFlags.DeclaredOnly))
                    {
                        object v = f.GetValue(pair.Key);
                        Object mapped;
                        if (v is Object && map.TryGetValue((Object)v, out mapped)) v = mapped;
                        f.SetValue(pair.Value, v);
                    }
            }
            return go;
        }

        // Keeps a GameObject and its children out of the scene: a prefab registered as an asset.
        internal static void Detach(GameObject go)
        {
            objects.Remove(go);
            foreach (Transform child in go.transform.children) Detach(child.gameObject);
        }

        static bool Kept(GameObject go)
        {
            return go.keep || (go.transform.parent != null && Kept(go.transform.parent.gameObject));
        }

        static void Unload(bool all)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!all && Kept(go)) continue;
                foreach (MonoBehaviour b in go.Behaviours())
                {
                    // No OnDisable is sent before OnDestroy here, unlike Unity, which calls
                    // OnDisable on each enabled behaviour of an active object as it is destroyed.
                    if (go.woken) Call(b, "OnDestroy");
                    StopAll(b, true);
                    b.destroyed = true;
                }
                go.destroyed = true;
                objects.Remove(go);
            }
        }

        // Unloads the scene (all but DontDestroyOnLoad objects), builds the new one whole, then wakes it.
        public static void Load(int index)
        {
            pendingScene = -1;
            Unload(false);
            sceneIndex = index;
            scenes[index]();
            WakeAll();
        }

        // An empty world at time 0, for a new start of the host or a test.
        public static void Reset()
        {
            Unload(true);
            routines.Clear();
            scenes.Clear();
            Resources.assets.Clear();
            Input.Clear();
            pendingScene = -1;
            frameCount = 0;
            Time.time = 0f;
            Application.quitRequested = false;
        }

        static void Send(string message)
        {
            foreach (GameObject go in objects.ToArray())
                foreach (MonoBehaviour b in go.Behaviours())
                    if (b.started && b.enabled && go.activeInHierarchy && !go.destroyed) Call(b, message);
        }

        static void StartPass()
        {
            foreach (GameObject go in objects.ToArray())
                foreach (MonoBehaviour b in go.Behaviours())
                    if (go.woken && !b.started && b.enabled && go.activeInHierarchy)
                    {
                        b.started = true;
                        IEnumerator routine = Call(b, "Start") as IEnumerator;
                        if (routine != null) Start(b, "Start", routine);
                    }
        }

        static void Resume(bool endOfFrame)
        {
            foreach (Coroutine c in routines.ToArray())
                if (!c.done && c.endOfFrame == endOfFrame && (endOfFrame || (c.startFrame < frameCount && c.resumeAt <= Time.time)))
                    Step(c);
            routines.RemoveAll(c => c.done);
        }

        // One frame: Start before an object's first Update, Update, coroutines, tweens, LateUpdate,
        // end of frame; a scene asked for during the frame is loaded at its end.
        public static void Frame()
        {
            frameCount++;
            // Each frame lasts exactly Time.deltaTime, so time follows the frame count; in Unity
            // the frame time varies with the real time each frame takes.
            Time.time = frameCount * Time.deltaTime;
            WakeAll();
            StartPass();
            Send("Update");
            Resume(false);
            if (tick != null) tick();
            StartPass();
            Send("LateUpdate");
            Resume(true);
            Input.EndFrame();
            if (pendingScene >= 0) Load(pendingScene);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        // As in Unity, the scene is loaded at the end of the frame.
        public static void LoadScene(int sceneBuildIndex) { World.pendingScene = sceneBuildIndex; }
        public static Scene GetActiveScene() { return new Scene { buildIndex = World.sceneIndex }; }
    }
}

namespace UnityEngine.SocialPlatforms { }
