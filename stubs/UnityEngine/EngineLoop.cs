// Stand-in for the Unity engine (not rebuilt): the frame loop the host drives (EngineLoop), Time, lifecycle messages and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>Handle of a running coroutine.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float waitLeft;        // seconds still to wait (WaitForSeconds)
        internal bool done;
        internal int lastFrame;         // frame in which it last ran; it runs at most once per frame
        internal Coroutine() { }
    }

    /// <summary>Not Unity API: the host's handle on the engine loop. Tracks every live GameObject.</summary>
    public static class EngineLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static int frame;

        /// <summary>One frame: Start (first time), Update, coroutines, OnGUI; then input edges are cleared.</summary>
        public static void Step(float deltaTime)
        {
            frame++;
            Time.deltaTime = deltaTime;
            var behaviours = new List<MonoBehaviour>();
            foreach (var go in objects)
                foreach (var c in go.components)
                    if (c is MonoBehaviour mb) behaviours.Add(mb);

            foreach (var mb in behaviours)
                if (!mb.started && Running(mb))
                {
                    mb.started = true;
                    if (Send(mb, "Start") is IEnumerator routine) mb.StartCoroutine(routine);
                }
            foreach (var mb in behaviours) if (mb.started && Running(mb)) Send(mb, "Update");
            foreach (var c in coroutines.ToArray()) if (!c.done && c.lastFrame != frame) Advance(c);
            foreach (var mb in behaviours) if (mb.started && Running(mb)) Send(mb, "OnGUI");
            Input.EndFrame();
        }

        /// <summary>Destroys every live object (so stale references read as Unity's null), forgets every coroutine; resets Time and Input.</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToArray())
                if (!go.destroyed && go.transform.parentT is null) DestroyObject(go);
            objects.Clear();
            coroutines.Clear();
            frame = 0;
            Time.deltaTime = 0;
            Input.Clear();
        }

        static bool Running(MonoBehaviour mb) => !mb.destroyed && mb.gameObject.activeInHierarchy;

        /// <summary>Calls a parameterless message method by name (private or public, declared anywhere below MonoBehaviour).</summary>
        static object Send(MonoBehaviour mb, string message)
        {
            var key = (mb.GetType(), message);
            if (!messages.TryGetValue(key, out var method))
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (var t = mb.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethod(message, flags, null, Type.EmptyTypes, null);
                messages[key] = method;
            }
            if (method == null) return null;
            try { return method.Invoke(mb, null); }
            catch (TargetInvocationException e) { Debug.Exception(e.InnerException ?? e); return null; }
        }

        // ---- activation ----

        /// <summary>The object just became active in hierarchy: Awake/OnEnable on it and its active descendants, depth-first.</summary>
        internal static void Activate(GameObject go)
        {
            foreach (var c in go.components.ToArray()) if (c is MonoBehaviour mb) Awaken(mb);
            foreach (var child in go.transform.children.ToArray())
                if (child.gameObject.activeSelfFlag) Activate(child.gameObject);
        }

        internal static void Awaken(MonoBehaviour mb)
        {
            if (!mb.awoken && !mb.destroyed && mb.gameObject.activeInHierarchy) { mb.awoken = true; Send(mb, "Awake"); }
            if (!mb.enabledState && Running(mb)) { mb.enabledState = true; Send(mb, "OnEnable"); }
        }

        /// <summary>The object just stopped being active in hierarchy: coroutines end, OnDisable on it and its descendants.</summary>
        internal static void Deactivate(GameObject go)
        {
            foreach (var c in go.components.ToArray()) if (c is MonoBehaviour mb) { StopAll(mb); Disable(mb); }
            foreach (var child in go.transform.children.ToArray())
                if (child.gameObject.activeSelfFlag) Deactivate(child.gameObject);
        }

        static void Disable(MonoBehaviour mb)
        {
            if (!mb.enabledState) return;
            mb.enabledState = false;
            Send(mb, "OnDisable");
        }

        // ---- destruction ----

        internal static void DestroyObject(GameObject go)
        {
            if (go.activeInHierarchy) Deactivate(go);
            ForTree(go, g =>
            {
                foreach (var c in g.components.ToArray())
                    if (c is MonoBehaviour mb && !mb.destroyed) { StopAll(mb); if (mb.awoken) Send(mb, "OnDestroy"); }
            });
            ForTree(go, g =>
            {
                g.destroyed = true;
                objects.Remove(g);
                foreach (var c in g.components) c.destroyed = true;
            });
            go.transform.Link(null);
        }

        internal static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                StopAll(mb);
                Disable(mb);
                if (mb.awoken) Send(mb, "OnDestroy");
            }
            c.destroyed = true;
            c.gameObject.components.Remove(c);
        }

        static void ForTree(GameObject go, Action<GameObject> action)
        {
            action(go);
            foreach (var child in go.transform.children.ToArray()) ForTree(child.gameObject, action);
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (routine == null) throw new ArgumentNullException(nameof(routine));
            if (!mb || !mb.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + mb.gameObject.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = mb, routine = routine };
            coroutines.Add(c);
            Advance(c);                     // runs up to its first yield right away
            return c;
        }

        /// <summary>Resumes a coroutine if its wait is over, and runs it to its next yield.</summary>
        static void Advance(Coroutine c)
        {
            c.lastFrame = frame;
            if (c.waitLeft > 0)
            {
                c.waitLeft -= Time.deltaTime;
                if (c.waitLeft > 1e-5f) return;
                c.waitLeft = 0;
            }
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.Exception(e); Finish(c); return; }
            if (c.done) return;             // stopped from inside
            if (!more) { Finish(c); return; }
            if (c.routine.Current is WaitForSeconds wait) c.waitLeft = wait.seconds;
            // null or anything else: one frame
        }

        internal static void Finish(Coroutine c)
        {
            c.done = true;
            coroutines.Remove(c);
        }

        internal static void StopAll(MonoBehaviour mb)
        {
            foreach (var c in coroutines.ToArray()) if (ReferenceEquals(c.owner, mb)) Finish(c);
        }
    }
}
