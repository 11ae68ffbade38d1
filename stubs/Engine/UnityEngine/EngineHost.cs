// Stands in for the Unity player loop (host-only EngineHost), UnityEngine.Time and UnityEngine.PlayerPrefs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        sealed class Invocation { public MonoBehaviour mb; public string method; public decimal at, rate; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<(Object obj, decimal at)> doomed = new List<(Object, decimal)>();
        static readonly List<AsyncOperation> operations = new List<AsyncOperation>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static IEnumerable<GameObject> Roots => objects.Where(g => !g.asset && g.transform.parentT is null).ToArray();

        public static GameObject FindPath(string path)
        {
            var parts = path.Split('/');
            var t = Roots.FirstOrDefault(g => g.name == parts[0])?.transform;
            for (int i = 1; i < parts.Length && t is not null; i++) t = Nth(t, parts[i]);
            return t?.gameObject;
        }

        // "name#2": the second child of that name (list rows are clones with one name).
        static Transform Nth(Transform t, string part)
        {
            // The "#n" suffix picks a child by its position among children of that name, so
            // GameObject.Find("a/b#2") returns the second b here, whereas Unity would look for a
            // child literally named b#2.
            int hash = part.LastIndexOf('#');
            if (hash < 0) return t.Child(part);
            string name = part.Substring(0, hash);
            return t.Cast<Transform>().Where(c => c.name == name).ElementAtOrDefault(int.Parse(part.Substring(hash + 1)) - 1);
        }

        public static void Reset()
        {
            foreach (var g in objects.Where(g => g.transform.parentT is null).ToArray()) DestroyNow(g);
            objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); doomed.Clear(); operations.Clear();
            Placeholders.Clear();
            PlayerPrefs.DeleteAll();
            Time.Reset();
        }

        public static void Run(float seconds, float step = 0.02f)
        {
            for (int i = 0, n = (int)Math.Ceiling((decimal)seconds / (decimal)step); i < n; i++) Step(step);
        }

        // One frame: Start, Update, coroutines, Invoke, LateUpdate, then the destroys that are due.
        public static void Step(float dt)
        {
            Time.Advance(dt);
            foreach (var op in operations.ToArray()) if (op.isDone) operations.Remove(op);
            var mbs = behaviours.ToArray();
            foreach (var m in mbs)
                if (!m.started && m.onEnabled && !m.destroyed)
                {
                    m.started = true;
                    if (Call(m, "Start") is IEnumerator e) m.StartCoroutine(e);
                }
            // No FixedUpdate message is sent here; Unity calls FixedUpdate on its fixed timestep
            // ahead of Update.
            foreach (var m in mbs) if (m.started && m.onEnabled && !m.destroyed) Call(m, "Update");
            foreach (var c in coroutines.ToArray())
            {
                if (!c.owner) c.done = true;
                else if (!c.done && Ready(c)) Resume(c);
            }
            coroutines.RemoveAll(c => c.done);
            foreach (var i in invokes.ToArray())
                while (i.at <= Time.now && invokes.Contains(i))
                {
                    if (i.rate > 0) i.at += i.rate; else invokes.Remove(i);
                    if (i.mb) Call(i.mb, i.method); else invokes.Remove(i);
                }
            foreach (var m in behaviours.ToArray()) if (m.started && m.onEnabled && !m.destroyed) Call(m, "LateUpdate");
            foreach (var m in behaviours.ToArray()) if (m.started && m.onEnabled && !m.destroyed) Call(m, "OnGUI");
            GUI.pressed = null;
            Input.pressed = null;
            var due = doomed.Where(d => d.at <= Time.now).ToArray();
            doomed.RemoveAll(d => d.at <= Time.now);
            foreach (var d in due) DestroyNow(d.obj);
        }

        // Unity messages: private, protected or public, found by name on the type or its bases (overrides dispatch as usual).
        internal static MethodInfo Method(Type t, string name)
        {
            if (methods.TryGetValue((t, name), out var mi)) return mi;
            for (var k = t; mi == null && k != null && k != typeof(MonoBehaviour); k = k.BaseType)
                mi = k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.ContainsGenericParameters)
                    .OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            return methods[(t, name)] = mi;
        }

        internal static object Call(MonoBehaviour m, string name, object arg = null)
        {
            var mi = Method(m.GetType(), name);
            if (mi == null) return null;
            try { return mi.Invoke(m, mi.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (Exception e) { Debug.LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e); return null; }
        }

        internal static bool CanStart(MonoBehaviour m)
        {
            if (m.gameObject.activeInHierarchy) return true;
            Debug.LogError("Coroutine couldn't be started because the the game object '" + m.name + "' is inactive!");
            return false;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour m, IEnumerator routine, string name)
        {
            if (routine == null || !CanStart(m)) return null;
            var c = new Coroutine { owner = m, name = name, routine = routine };
            c.stack.Push(routine);
            coroutines.Add(c);
            Resume(c);
            return c;
        }

        static void Resume(Coroutine c)
        {
            while (!c.done)
            {
                var e = c.stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception x) { Debug.LogException(x); c.done = true; break; }
                if (c.done) break;
                if (!more) { c.stack.Pop(); c.done = c.stack.Count == 0; continue; }
                if (e.Current is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.wait = e.Current;
                c.frame = Time.frameCount;
                c.time = Time.now;
                break;
            }
        }

        static bool Ready(Coroutine c) => Time.frameCount > c.frame && c.wait switch
        {
            WaitForSeconds w => Time.now >= c.time + (decimal)w.seconds,
            Coroutine other => other.done,
            AsyncOperation op => op.isDone,
            WWW www => www.isDone,
            _ => true
        };

        internal static void StopCoroutines(MonoBehaviour m, Func<Coroutine, bool> which)
        {
            foreach (var c in coroutines) if (ReferenceEquals(c.owner, m) && which(c)) c.done = true;
        }

        internal static void Invoke(MonoBehaviour m, string method, float delay, float rate)
        {
            if (Method(m.GetType(), method) == null) Debug.LogError("Trying to Invoke method: " + m.GetType().Name + "." + method + " couldn't be called.");
            invokes.Add(new Invocation { mb = m, method = method, at = Time.now + (decimal)delay, rate = (decimal)rate });
        }
        internal static void CancelInvoke(MonoBehaviour m, string method) => invokes.RemoveAll(i => ReferenceEquals(i.mb, m) && (method == null || i.method == method));
        internal static bool IsInvoking(MonoBehaviour m, string method) => invokes.Any(i => ReferenceEquals(i.mb, m) && (method == null || i.method == method));

        internal static AsyncOperation Operation(Action onDone)
        {
            var op = new AsyncOperation { readyFrame = Time.frameCount + 1, onDone = onDone };
            operations.Add(op);
            return op;
        }

        internal static void UnloadScene()
        {
            foreach (var g in Roots) if (!g.keepOnLoad) DestroyNow(g);
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (obj is not null) doomed.Add((obj, Time.now + (decimal)t));
        }

        internal static void DestroyNow(Object o)
        {
            if (!o) return;
            if (o is GameObject g)
            {
                g.dying = true;
                g.Refresh();
                Kill(g);
                g.transform.parentT?.children.Remove(g.transform);
            }
            else if (o is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            else if (o is Component c)
            {
                if (c is MonoBehaviour m)
                {
                    m.dying = true;
                    m.RefreshState();
                    if (m.awoken) Call(m, "OnDestroy");
                }
                Forget(c);
                c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
        }

        static void Kill(GameObject g)
        {
            foreach (var c in g.components.ToArray())
            {
                if (c is MonoBehaviour m && m.awoken) Call(m, "OnDestroy");
                Forget(c);
            }
            foreach (var t in g.transform.children.ToArray()) Kill(t.gameObject);
            g.destroyed = true;
            objects.Remove(g);
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            if (c is not MonoBehaviour m) return;
            behaviours.Remove(m);
            StopCoroutines(m, _ => true);
            CancelInvoke(m, null);
        }
    }

    public static class Time
    {
        internal static decimal now;
        /// <summary>
        /// time, unscaledTime and realtimeSinceStartup all read the one simulated clock that Step
        /// advances. In Unity, realtimeSinceStartup follows wall-clock time and time is scaled by
        /// Time.timeScale, which does not exist here.
        /// </summary>
        public static float time => (float)now;
        public static float unscaledTime => (float)now;
        public static float realtimeSinceStartup => (float)now;
        public static float deltaTime { get; private set; }
        /// <summary>
        /// With no time scale, this always equals deltaTime, the step last passed to Step, while in
        /// Unity the two differ whenever timeScale is not 1.
        /// </summary>
        public static float unscaledDeltaTime => deltaTime;
        public static int frameCount { get; private set; }

        internal static void Advance(float dt) { deltaTime = dt; now += (decimal)dt; frameCount++; }
        internal static void Reset() { now = 0; deltaTime = 0; frameCount = 0; }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in this dictionary and are cleared by EngineHost.Reset, unlike Unity,
        /// which keeps preferences between runs.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteKey(string key) => values.Remove(key);
        public static void DeleteAll() => values.Clear();
        /// <summary>
        /// Does nothing here; Unity's Save writes the preferences to disk.
        /// </summary>
        public static void Save() { }
    }
}
