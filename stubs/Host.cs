// Stand-in for the engine's player loop: the host side that the example and the tests use to step
// frames, set input and register scenes. Not engine API, and not the engine itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        internal static List<Object> allObjects = new List<Object>();
        internal static List<GameObject> gameObjects = new List<GameObject>();
        internal static List<(Object obj, float time)> destroyQueue = new List<(Object, float)>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static int suspend;

        static readonly Dictionary<string, (int index, Action build)> scenes = new Dictionary<string, (int, Action)>();
        static string pendingScene;
        static AsyncOperation pendingLoad;
        internal static Scene activeScene;

        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), nextKeysDown = new HashSet<KeyCode>();
        internal static HashSet<string> buttonsDown = new HashSet<string>(), nextButtonsDown = new HashSet<string>();
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static bool[] mouseDown = new bool[3], mouseUp = new bool[3], nextMouseDown = new bool[3], nextMouseUp = new bool[3];

        /// <summary>How often Handheld.Vibrate was called.</summary>
        public static int vibrations;
        /// <summary>Set once Application.Quit has run.</summary>
        public static bool quit;
        /// <summary>The project's layer names, by layer number.</summary>
        public static string[] layers = new string[32];

        static Host() { Reset(); }

        /// <summary>Destroys every object and puts the engine's state back to a fresh start.</summary>
        public static void Reset()
        {
            // The old run's teardown messages may fail; a new run passes over them.
            foreach (GameObject go in gameObjects.ToList())
                if (go.transform.parent == null) try { DestroyNow(go); } catch (Exception) { }
            allObjects.Clear(); gameObjects.Clear(); destroyQueue.Clear(); coroutines.Clear(); invokes.Clear();
            scenes.Clear(); pendingScene = null; pendingLoad = null; activeScene = new Scene("");
            keysDown.Clear(); nextKeysDown.Clear(); buttonsDown.Clear(); nextButtonsDown.Clear(); axes.Clear();
            Array.Clear(mouseDown); Array.Clear(mouseUp); Array.Clear(nextMouseDown); Array.Clear(nextMouseUp);
            Input.mousePosition = Vector3.zero;
            vibrations = 0; quit = false;
            layers = new string[32];
            layers[0] = "Default"; layers[1] = "TransparentFX"; layers[2] = "Ignore Raycast"; layers[4] = "Water"; layers[5] = "UI";
            Time.Reset(); Screen.Reset(); Application.Reset(); QualitySettings.Reset(); PlayerPrefs.Reset(); Physics2D.Reset();
            Random.InitState(0);
        }

        /// <summary>A prefab: an object outside the scene that Instantiate copies. It gets no messages.</summary>
        public static GameObject Prefab(string name) => new GameObject(name, true);

        public static void RegisterScene(string name, int buildIndex, Action build) => scenes[name] = (buildIndex, build);
        internal static AsyncOperation RequestLoad(string name)
        {
            if (!scenes.ContainsKey(name))
            {
                Debug.LogError($"Scene '{name}' couldn't be loaded because it has not been added to the build settings");
                return null;
            }
            pendingScene = name;
            return pendingLoad = new AsyncOperation();
        }

        /// <summary>Input for the next frame: a key pressed down (and held during that frame).</summary>
        public static void KeyDown(KeyCode key) => nextKeysDown.Add(key);
        public static void ButtonDown(string button) => nextButtonsDown.Add(button);
        public static void Axis(string axis, float value) => axes[axis] = value;
        public static void Mouse(int button, bool down, Vector3 position)
        {
            (down ? nextMouseDown : nextMouseUp)[button] = true;
            Input.mousePosition = position;
        }

        /// <summary>Runs frames of the given length (seconds, before timeScale).</summary>
        public static void Step(int frames = 1, float dt = 1f / 60f)
        {
            for (int i = 0; i < frames; i++) Frame(dt);
        }

        static void Frame(float dt)
        {
            Time.BeginFrame(dt);
            Swap(keysDown, nextKeysDown); Swap(buttonsDown, nextButtonsDown);
            for (int b = 0; b < 3; b++) { mouseDown[b] = nextMouseDown[b]; mouseUp[b] = nextMouseUp[b]; nextMouseDown[b] = nextMouseUp[b] = false; }

            for (bool any = true; any;)
            {
                any = false;
                foreach (MonoBehaviour mb in Behaviours())
                    if (!mb.started && mb.awoken && mb.enabled && mb.gameObject.live && mb.gameObject.activeInHierarchy)
                    {
                        mb.started = any = true;
                        Call(mb, "Start");
                    }
            }

            Time.fixedAccumulator += Time.deltaTime;
            while (Time.fixedAccumulator >= Time.fixedDeltaTime - 1e-6f && Time.fixedDeltaTime > 0)
            {
                Time.fixedAccumulator -= Time.fixedDeltaTime;
                Time.inFixedStep = true;
                try
                {
                    CallAll("FixedUpdate");
                    foreach (Rigidbody2D rb in Live<Rigidbody2D>()) rb.Simulate(Time.fixedDeltaTime);
                }
                finally { Time.inFixedStep = false; }
            }

            CallAll("Update");
            RunInvokes();
            RunCoroutines();
            foreach (AudioSource a in Live<AudioSource>()) a.Advance(dt);
            CallAll("LateUpdate");

            for (bool any = true; any;)
            {
                var due = destroyQueue.Where(d => d.time <= Time.time).ToList();
                any = due.Count > 0;
                destroyQueue.RemoveAll(d => d.time <= Time.time);
                foreach (var d in due) DestroyNow(d.obj);
            }

            if (pendingScene != null) LoadPending();
            keysDown.Clear(); buttonsDown.Clear();
        }

        static void Swap<T>(HashSet<T> now, HashSet<T> next)
        {
            now.Clear(); now.UnionWith(next); next.Clear();
        }

        static void LoadPending()
        {
            string name = pendingScene;
            AsyncOperation op = pendingLoad;
            pendingScene = null;
            foreach (GameObject go in SceneObjects().Where(g => g.transform.parent == null && !g.keepOnLoad).ToList()) DestroyNow(go);
            var (index, build) = scenes[name];
            activeScene = new Scene(name);
            build();
            op.isDone = true;
            foreach (MonoBehaviour mb in Behaviours().Where(m => m.awoken && m.gameObject.activeInHierarchy)) Call(mb, "OnLevelWasLoaded", index);
        }

        internal static IEnumerable<GameObject> SceneObjects() => gameObjects.Where(g => g.live).ToList();
        static IEnumerable<MonoBehaviour> Behaviours() => SceneObjects().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        static IEnumerable<T> Live<T>() where T : Component
            => SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>())
                .Where(c => !(c is Behaviour b) || b.enabled).ToList();

        static void CallAll(string method)
        {
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.started && !mb.destroyed && mb.enabled && mb.gameObject.live && mb.gameObject.activeInHierarchy) Call(mb, method);
        }

        // The engine's messages: found by name, whatever their access.
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static MethodInfo FindMethod(Type type, string name, int args)
        {
            if (methods.TryGetValue((type, name, args), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args);
            return methods[(type, name, args)] = found;
        }

        internal static object Invoke(MethodInfo m, object target, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }

        internal static bool Call(Component c, string method, params object[] args)
        {
            // A handler is found only when it has exactly as many parameters as are sent, unlike
            // Unity, where collision messages may also be declared without their parameter.
            MethodInfo m = FindMethod(c.GetType(), method, args.Length);
            if (m == null) return false;
            Invoke(m, c, args);
            return true;
        }

        internal static void Wake(Component c)
        {
            c.awoken = true;
            if (c is MonoBehaviour) Call(c, "Awake");
            if (c is Behaviour b && b.enabled && !c.destroyed && c.gameObject.activeInHierarchy) EnableChanged(b, true);
        }

        internal static void EnableChanged(Behaviour b, bool on)
        {
            if (b is MonoBehaviour) Call(b, on ? "OnEnable" : "OnDisable");
            b.OnEnabledChanged(on);
        }

        // Called when a game object's activeInHierarchy has changed.
        internal static void Activation(GameObject go, bool on)
        {
            if (suspend > 0 || !go.live) return;
            foreach (Component c in go.components.ToList())
            {
                if (on && !c.awoken) Wake(c);
                else if (c.awoken && c is Behaviour b && b.enabled) EnableChanged(b, on);
            }
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.activeSelf) Activation(child.gameObject, on);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is GameObject go)
            {
                bool wasActive = go.activeInHierarchy;
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToList()) Disable(c, wasActive);
                go.transform.parent?.children.Remove(go.transform);
                gameObjects.Remove(go);
                foreach (Component c in go.components) { c.destroyed = true; allObjects.Remove(c); }
            }
            else if (obj is Component c)
            {
                // Unity also refuses to destroy a Transform, but it logs an error; this stub
                // returns silently.
                if (c is Transform) return;
                Disable(c, c.gameObject.activeInHierarchy);
                c.gameObject.components.Remove(c);
            }
            obj.destroyed = true;
            allObjects.Remove(obj);
        }

        static void Disable(Component c, bool active)
        {
            if (!c.awoken || c.destroyed) return;
            if (active && c is Behaviour b && b.enabled) EnableChanged(b, false);
            if (c is MonoBehaviour) Call(c, "OnDestroy");
            c.destroyed = true;
            coroutines.RemoveAll(r => r.owner == (object)c);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            var co = new Coroutine { owner = owner, routine = routine, methodName = name };
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            if (!co.routine.MoveNext())
            {
                co.done = true;
                coroutines.Remove(co);
                return;
            }
            object y = co.routine.Current;
            co.waitFor = y;
            co.readyFrame = Time.frameCount + 1;
            if (y is WaitForSeconds w) co.readyTime = Time.time + w.seconds;
            else if (y is IEnumerator nested) co.waitFor = StartCoroutine(co.owner, nested, null);
        }

        static bool Ready(Coroutine co)
        {
            switch (co.waitFor)
            {
                case WaitForSeconds _: return Time.time >= co.readyTime;
                case Coroutine other: return other.done;
                case AsyncOperation op: return op.isDone;
                // WaitForFixedUpdate and WaitForEndOfFrame land here and resume on the next frame,
                // unlike Unity, which resumes them after the next fixed step or at the end of the
                // current frame.
                default: return Time.frameCount >= co.readyFrame;
            }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                if (!coroutines.Contains(co)) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { coroutines.Remove(co); continue; }
                if (Ready(co)) Advance(co);
            }
        }

        static void RunInvokes()
        {
            foreach (var inv in invokes.Where(i => i.time <= Time.time).ToList())
            {
                invokes.Remove(inv);
                if (inv.owner.destroyed) continue;
                if (!Call(inv.owner, inv.method))
                    Debug.LogError($"Trying to Invoke method: {inv.owner.GetType().Name}.{inv.method} couldn't be called.");
            }
        }

        internal static void SendToAll(string method)
        {
            foreach (MonoBehaviour mb in Behaviours().Where(m => m.awoken)) Call(mb, method);
        }
    }
}
