// Part of the stand-in for the Unity engine (not rebuilt): the player loop that the host and the tests drive, time, coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Does what Unity's player loop does for the scripts: Awake/OnEnable when a component is added or its object
    /// becomes active, Start before the first Update, FixedUpdate, Update, Invoke timers, coroutines, LateUpdate,
    /// deferred Destroy and scene loads. Each Step() is one frame of DeltaTime seconds.
    /// </summary>
    public static class PlayerLoop
    {
        /// <summary>Length of one frame in seconds (Time.deltaTime before timeScale).</summary>
        public static float DeltaTime = 1f / 30f;
        /// <summary>True after Quit() (or Application.Quit()).</summary>
        public static bool HasQuit { get; private set; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeTimer> invokes = new List<InvokeTimer>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static string pendingScene;
        internal static bool inFixedUpdate;

        class InvokeTimer { public MonoBehaviour target; public string method; public float due, rate; }

        /// <summary>Runs one frame.</summary>
        public static void Step()
        {
            Time.frameCount++;
            Time.unscaledTime += DeltaTime;
            // Frame time is not capped here, while Unity limits Time.deltaTime to
            // Time.maximumDeltaTime, so a large DeltaTime or timeScale makes the FixedUpdate loop
            // below catch up without limit.
            Time.deltaTime = DeltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            ApplySceneLoad();

            foreach (MonoBehaviour b in behaviours.ToArray())
                if (!b.started && b.awoken && b.isActiveAndEnabled) { b.started = true; CallMessage(b, "Start"); }

            inFixedUpdate = true;
            while (Time.fixedTime + Time.fixedDeltaTime <= Time.time)
            {
                Time.fixedTime += Time.fixedDeltaTime;
                CallAll("FixedUpdate");
            }
            inFixedUpdate = false;

            CallAll("Update");
            RunInvokes();
            ResumeCoroutines();
            CallAll("LateUpdate");
            RunDestroys();
            ApplySceneLoad();
        }

        /// <summary>Runs the given number of frames.</summary>
        public static void Step(int frames) { for (int i = 0; i < frames; i++) Step(); }

        /// <summary>Runs frames until the condition holds (true) or maxFrames have run (false).</summary>
        public static bool StepUntil(Func<bool> condition, int maxFrames = 10000)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition()) return true;
                Step();
            }
            return condition();
        }

        /// <summary>Sends OnApplicationQuit to every behaviour, as Unity does when the player quits.</summary>
        public static void Quit()
        {
            // Only OnApplicationQuit is sent and every object stays alive, while a quitting Unity
            // player goes on to disable and destroy its objects, sending OnDisable and OnDestroy.
            foreach (MonoBehaviour b in behaviours.ToArray()) if (!b.destroyed) CallMessage(b, "OnApplicationQuit");
            HasQuit = true;
        }

        /// <summary>Destroys every object without callbacks and restarts time and the scene, for a fresh start.</summary>
        public static void Reset(string sceneName = "")
        {
            foreach (GameObject go in objects.ToArray()) MarkDestroyed(go);
            objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); pendingDestroy.Clear();
            pendingScene = null; HasQuit = false;
            SceneManagement.SceneManager.activeName = sceneName;
            Time.ResetTime();
        }

        // ---- objects ----
        internal static void Register(GameObject go) { objects.Add(go); }
        internal static IEnumerable<GameObject> Roots()
        {
            foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null && !go.destroyed) yield return go;
        }

        internal static void Track(MonoBehaviour b) { behaviours.Add(b); }

        internal static void Added(MonoBehaviour b)
        {
            Track(b);
            if (b.gameObject.activeInHierarchy) Wake(b);
        }

        static void Wake(MonoBehaviour b)
        {
            if (!b.awoken) { b.awoken = true; CallMessage(b, "Awake"); }
            if (b.enabled && !b.enableSent && !b.destroyed && b.gameObject.activeInHierarchy) { b.enableSent = true; CallMessage(b, "OnEnable"); }
        }

        static void Sleep(MonoBehaviour b)
        {
            if (b.enableSent) { b.enableSent = false; CallMessage(b, "OnDisable"); }
        }

        // Called when go (and so its active children) became active in the hierarchy.
        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour b && !b.destroyed) Wake(b);
            foreach (Transform child in go.transform.children.ToArray()) Activate(child.gameObject);
        }

        // Called when go stopped being active in the hierarchy.
        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour b) { Sleep(b); StopCoroutines(b); }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
        }

        internal static void EnabledChanged(MonoBehaviour b)
        {
            if (b.destroyed || b.gameObject == null || !b.gameObject.activeInHierarchy) return;
            if (b.enabled) Wake(b); else Sleep(b);
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        static void RunDestroys()
        {
            foreach (var pair in pendingDestroy.ToArray())
            {
                if (pair.Value > Time.time) continue;
                pendingDestroy.Remove(pair);
                DestroyNow(pair.Key);
            }
        }

        /// <summary>
        /// A Transform passed here only gets its destroyed flag set and stays on its object, while
        /// Unity refuses to destroy a Transform component and logs an error.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                go.transform.SetParentSilently(null);
                DestroyTree(go);
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour b) DestroyBehaviour(b);
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
            foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour b) DestroyBehaviour(b);
            MarkDestroyed(go);
        }

        static void DestroyBehaviour(MonoBehaviour b)
        {
            Sleep(b);
            StopCoroutines(b);
            CancelInvoke(b);
            if (b.awoken) CallMessage(b, "OnDestroy");
            behaviours.Remove(b);
        }

        static void MarkDestroyed(GameObject go)
        {
            foreach (Component c in go.components) c.destroyed = true;
            go.destroyed = true;
            objects.Remove(go);
        }

        static void ApplySceneLoad()
        {
            if (pendingScene == null) return;
            string scene = pendingScene;
            pendingScene = null;
            foreach (GameObject go in Roots())
                if (!go.keepOnLoad) DestroyNow(go);
            SceneManagement.SceneManager.activeName = scene;
        }

        // ---- messages ----
        // Finds a method by name on the type or its bases up to MonoBehaviour (private ones too), parameterless first.
        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            lock (methods)
            {
                if (methods.TryGetValue(key, out MethodInfo found)) return found;
                for (Type t = type; t != null && found == null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == name && (found == null || m.GetParameters().Length == 0)) found = m;
                methods[key] = found;
                return found;
            }
        }

        internal static void CallMessage(Object target, string name)
        {
            MethodInfo m = FindMethod(target.GetType(), name);
            if (m == null || m.GetParameters().Length != 0) return;
            try
            {
                object result = m.Invoke(target, null);
                if (result is IEnumerator routine && target is MonoBehaviour b) StartCoroutine(b, routine);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
        }

        static void CallAll(string name)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.started && !b.destroyed && b.isActiveAndEnabled) CallMessage(b, name);
        }

        // ---- Invoke ----
        internal static void AddInvoke(MonoBehaviour b, string method, float time, float rate)
        {
            invokes.Add(new InvokeTimer { target = b, method = method, due = Time.time + time, rate = rate });
        }

        internal static void CancelInvoke(MonoBehaviour b)
        {
            invokes.RemoveAll(t => t.target == (object)b);
        }

        internal static void CancelInvoke(MonoBehaviour b, string method)
        {
            invokes.RemoveAll(t => t.target == (object)b && t.method == method);
        }

        static void RunInvokes()
        {
            foreach (InvokeTimer t in invokes.ToArray())
            {
                if (t.due > Time.time || !invokes.Contains(t)) continue;
                if (t.target.destroyed) { invokes.Remove(t); continue; }
                if (t.rate > 0) t.due += t.rate; else invokes.Remove(t);
                if (FindMethod(t.target.GetType(), t.method) == null)
                    Debug.LogError("Trying to Invoke method: " + t.target.GetType().Name + "." + t.method + " couldn't be called.");
                else CallMessage(t.target, t.method);
            }
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            var c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                c.done = true;
                return c;
            }
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (c.owner == (object)owner) { c.done = true; coroutines.Remove(c); }
        }

        static void ResumeCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done || c.yieldFrame >= Time.frameCount) continue;
                object w = c.wait;
                if (w is WaitForSeconds s && Time.time < c.resumeAt) continue;
                if (w is Coroutine inner && !inner.done) continue;
                if (w is AsyncOperation op && !op.isDone) continue;
                if (w is WWW www && !www.isDone) continue;
                Advance(c);
            }
        }

        static void Advance(Coroutine c)
        {
            while (true)
            {
                if (c.owner.destroyed) { Finish(c); return; }
                IEnumerator top = c.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(c); return; }
                if (!moved)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) { Finish(c); return; }
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.wait = current;
                c.yieldFrame = Time.frameCount;
                if (current is WaitForSeconds ws) c.resumeAt = Time.time + ws.seconds;
                return;
            }
        }

        static void Finish(Coroutine c)
        {
            c.done = true;
            coroutines.Remove(c);
        }

    }

    public static class Time
    {
        public static float deltaTime
        {
            get { return PlayerLoop.inFixedUpdate ? fixedDeltaTime : frameDelta; }
            internal set { frameDelta = value; }
        }
        static float frameDelta;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        /// <summary>
        /// Time.time keeps the frame's value during FixedUpdate in this stub, while Unity returns
        /// Time.fixedTime when it is read inside FixedUpdate.
        /// </summary>
        public static float time { get; internal set; }
        public static float fixedTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        /// <summary>
        /// This is frame-driven time in the stub, advanced by DeltaTime on each Step(), while Unity
        /// gives real elapsed time that also grows between frames.
        /// </summary>
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1f;

        internal static void ResetTime()
        {
            frameDelta = 0; time = 0; fixedTime = 0; unscaledTime = 0; frameCount = 0; timeScale = 1f;
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int yieldFrame;
        internal float resumeAt;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// Every operation is done from the start, while in Unity an operation such as
        /// UnloadUnusedAssets can take several frames to finish.
        /// </summary>
        public bool isDone { get; internal set; } = true;
    }
}
