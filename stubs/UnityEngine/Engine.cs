// Stand-in for the Unity engine's player loop: the scene's root objects, MonoBehaviour messages
// (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy in Unity's order), coroutines,
// destruction at the end of the frame and a main-thread SynchronizationContext for async code.
// As in Unity, an exception thrown by a script is logged and the frame goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        private static MainThreadContext context = new MainThreadContext();
        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        /// <summary>Called by every frame, after the scripts' Update: tweens and other ticking stand-ins.</summary>
        public static event Action Ticks;

        /// <summary>Called when the scene is emptied: ticking stand-ins drop what they hold.</summary>
        public static event Action Resets;

        /// <summary>Empties the scene and the timers, and makes this thread the main thread (async work of the old scene is dropped).</summary>
        public static void Reset()
        {
            foreach (GameObject go in roots.ToList()) DestroyNow(go);
            roots.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            Time.Reset();
            context = new MainThreadContext();
            SynchronizationContext.SetSynchronizationContext(context);
            Resets?.Invoke();
        }

        internal static IEnumerable<GameObject> AllObjects()
        {
            foreach (GameObject r in roots.ToList())
                foreach (Transform t in Walk(r.transform)) yield return t.gameObject;
        }
        private static IEnumerable<Transform> Walk(Transform t)
        {
            yield return t;
            foreach (Transform c in t.children.ToList())
                foreach (Transform d in Walk(c)) yield return d;
        }

        /// <summary>Finds an object by names joined with '/', starting from a root object.</summary>
        public static GameObject FindPath(string path)
        {
            string[] names = path.Trim('/').Split('/');
            foreach (GameObject r in roots.ToList())
            {
                if (r.name != names[0]) continue;
                Transform t = names.Length == 1 ? r.transform : r.transform.Find(string.Join("/", names.Skip(1)));
                if (t != null) return t.gameObject;
            }
            return null;
        }

        /// <summary>Sends a message (a method found by its name and its arguments' types) to a script, if it has one.</summary>
        internal static void Call(object target, string message, params object[] args)
        {
            Type[] types = args.Select(a => a.GetType()).ToArray();
            string key = target.GetType().FullName + "." + message + "(" + string.Join(",", types.Select(t => t.Name)) + ")";
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = target.GetType(); t != null && m == null; t = t.BaseType)
                    m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, types, null);
                methods[key] = m;
            }
            if (m == null) return;
            Guard(() =>
            {
                object r = m.Invoke(target, args);
                if (r is IEnumerator e && target is MonoBehaviour mb) StartCoroutine(mb, e);
            });
        }

        /// <summary>Runs a callback as Unity runs a script: an exception is logged and the caller goes on.</summary>
        public static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Debug.LogException(e);
            }
        }

        internal static void Awake(Component c)
        {
            if (!(c is MonoBehaviour mb)) return;
            Call(mb, "Awake");
            if (mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
        }

        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            bool first = !go.awakened;
            go.awakened = true;
            foreach (Component c in go.components.ToList())
            {
                if (!(c is MonoBehaviour mb)) continue;
                if (first) Call(mb, "Awake");
                if (mb.enabled && go.activeInHierarchy) Call(mb, "OnEnable");
            }
            foreach (Transform ch in go.transform.children.ToList())
                if (ch.gameObject.activeSelf) Activate(ch.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToList())
                if (c is MonoBehaviour mb && mb.enabled && go.awakened)
                {
                    Call(mb, "OnDisable");
                    coroutines.Where(co => co.owner == mb).ToList().ForEach(co => co.stopped = true);
                }
            foreach (Transform ch in go.transform.children.ToList())
                if (ch.gameObject.activeSelf) Deactivate(ch.gameObject);
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                foreach (Transform t in Walk(go.transform).Reverse().ToList())
                {
                    foreach (Component c in t.gameObject.components)
                    {
                        if (c is MonoBehaviour mb && t.gameObject.awakened) Call(mb, "OnDestroy");
                        c.destroyed = true;
                    }
                    t.gameObject.destroyed = true;
                }
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                roots.Remove(go);
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour mb && c.gameObject.activeInHierarchy && mb.enabled) Call(mb, "OnDisable");
                if (c is MonoBehaviour m2) Call(m2, "OnDestroy");
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = owner, root = routine };
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        private static bool Ready(object w)
        {
            switch (w)
            {
                case null: return true;
                case WaitForSeconds s: return Time.time >= s.seconds;
                case Coroutine c: return c.done || c.stopped;
                case IEnumerator e: return !e.MoveNext();
                case System.Threading.Tasks.Task t: return t.IsCompleted;
                // A yielded WaitForEndOfFrame lands here, so the coroutine goes on in the next
                // Frame after Update, as with yield null, unlike Unity, which resumes it at the
                // end of the same frame after rendering.
                default: return true;
            }
        }

        private static void Advance(Coroutine co)
        {
            try
            {
                while (!co.stopped && co.stack.Count > 0)
                {
                    IEnumerator top = co.stack.Peek();
                    if (!top.MoveNext()) { co.stack.Pop(); continue; }
                    object y = top.Current;
                    if (y is IEnumerator inner && !(y is CustomYieldInstruction) && !(y is IWaitable)) { co.stack.Push(inner); continue; }
                    if (y is WaitForSeconds ws) y = new WaitForSeconds(Time.time + ws.seconds);
                    if (y is IWaitable wt) y = wt.Wait();
                    co.waiting = y ?? co;
                    return;
                }
            }
            catch (Exception e) { Debug.LogException(e); co.stopped = true; }
            co.done = true;
        }

        /// <summary>Runs one frame with Time.deltaTime seconds of game time.</summary>
        public static void Frame()
        {
            if (SynchronizationContext.Current != context) SynchronizationContext.SetSynchronizationContext(context);
            Time.Advance();
            foreach (GameObject go in AllObjects().ToList())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToList())
                    if (c is MonoBehaviour mb && mb.enabled && !mb.started && !mb.destroyed && go.activeInHierarchy)
                    {
                        mb.started = true;
                        Call(mb, "Start");
                    }
            }
            // FixedUpdate is called exactly once per Frame here, unlike Unity, which calls it
            // zero, one or more times a frame to keep pace with a fixed timestep.
            foreach (GameObject go in AllObjects().ToList())
                foreach (Component c in go.components.ToList())
                    if (c is MonoBehaviour mb && mb.started && mb.isActiveAndEnabled && !mb.destroyed) Call(mb, "FixedUpdate");
            foreach (GameObject go in AllObjects().ToList())
                foreach (Component c in go.components.ToList())
                    if (c is MonoBehaviour mb && mb.started && mb.isActiveAndEnabled && !mb.destroyed) Call(mb, "Update");
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.stopped || co.done || co.owner.destroyed) { coroutines.Remove(co); continue; }
                object w = co.waiting;
                co.waiting = null;
                if (w == co || Ready(w)) Advance(co); else co.waiting = w;
            }
            foreach (GameObject go in AllObjects().ToList())
                foreach (Component c in go.components.ToList())
                    if (c is MonoBehaviour mb && mb.started && mb.isActiveAndEnabled && !mb.destroyed) Call(mb, "LateUpdate");
            Guard(() => Ticks?.Invoke());
            context.Run();
            foreach (Object o in destroyQueue.ToList()) DestroyNow(o);
            destroyQueue.Clear();
        }

        /// <summary>The application gains or loses the focus: OnApplicationFocus(focus) on every active script.</summary>
        public static void Focus(bool focus)
        {
            foreach (GameObject go in AllObjects().ToList())
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                    if (mb.isActiveAndEnabled) Call(mb, "OnApplicationFocus", focus);
        }


        private sealed class MainThreadContext : SynchronizationContext
        {
            private readonly List<KeyValuePair<SendOrPostCallback, object>> queue = new List<KeyValuePair<SendOrPostCallback, object>>();
            public override void Post(SendOrPostCallback d, object state) { lock (queue) queue.Add(new KeyValuePair<SendOrPostCallback, object>(d, state)); }
            /// <summary>
            /// Send runs the callback at once on whatever thread calls it, unlike Unity's
            /// main-thread context, which hands a call from another thread over to the main thread
            /// and waits for it.
            /// </summary>
            public override void Send(SendOrPostCallback d, object state) { d(state); }
            internal void Run()
            {
                List<KeyValuePair<SendOrPostCallback, object>> now;
                lock (queue) { now = queue.ToList(); queue.Clear(); }
                foreach (var p in now) Guard(() => p.Key(p.Value));
            }
        }
    }

    /// <summary>Something a coroutine can yield and wait on (an async operation).</summary>
    internal interface IWaitable { object Wait(); }
}
