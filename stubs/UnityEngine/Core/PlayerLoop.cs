// Stand-in for Unity's player loop: lifecycle messages, coroutines, Invoke and yield instructions of the engine core.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;    // what it last yielded
        internal int frame;      // first frame it may resume in
        internal float until;    // WaitForSeconds end, in Time.time
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    // Waited on as a nested routine: resumes its caller once keepWaiting turns false.
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }
    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float seconds;
        float end = -1f;
        public WaitForSecondsRealtime(float time) { seconds = time; }
        public override bool keepWaiting
        {
            get { if (end < 0f) end = Time.realtimeSinceStartup + seconds; return Time.realtimeSinceStartup < end; }
        }
    }

    // Host entry: the example and the tests run frames with this.
    public static class PlayerLoop
    {
        public static void Frame(float deltaTime)
        {
            Time.frameCount++;
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            // Real time here advances only by the unscaled step passed to Frame, whereas Unity
            // reads it from the system clock, independent of frames.
            Time.realtimeSinceStartup += deltaTime;
            Engine.inFrame = true;
            Engine.endOfFrame = false;
            foreach (var b in Engine.behaviours.ToArray())
                if (b.onEnabled && !b.started) { b.started = true; Engine.Call(b, "Start"); }
            // FixedUpdate runs exactly once per frame, on the same step as Update, whereas Unity
            // runs it zero or more times per frame on its fixed timestep; coroutines waiting on
            // WaitForFixedUpdate follow it in step.
            Engine.Each("FixedUpdate");
            Engine.Resume(typeof(WaitForFixedUpdate));
            Engine.Each("Update");
            Engine.Resume(null);
            Engine.Each("LateUpdate");
            // OnGUI is called once per frame here, whereas Unity calls it once for each GUI event,
            // so at least for layout and for repaint.
            Engine.Each("OnGUI");
            Engine.endOfFrame = true;
            Engine.Resume(typeof(WaitForEndOfFrame));
            foreach (var i in Engine.invokes.ToArray())
                if (Time.time >= i.due && Engine.invokes.Remove(i)) Engine.Call(i.target, i.method);
            Engine.inFrame = false;
        }

        public static void Reset()
        {
            foreach (var g in Engine.objects.ToArray()) if (g.transform.parent == null) Object.Destroy(g);
            Engine.objects.Clear();
            Engine.behaviours.Clear();
            Engine.coroutines.Clear();
            Engine.invokes.Clear();
            Time.time = Time.deltaTime = Time.realtimeSinceStartup = 0f;
            Time.timeScale = 1f;
            Time.frameCount = 0;
            SceneManagement.SceneManager.active = "";
        }
    }

    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static bool inFrame, endOfFrame;
        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

        // The most derived declaration wins, private ones too; oneArg also accepts a method taking one argument.
        internal static MethodInfo Method(Type type, string name, bool oneArg = false)
        {
            if (methods.TryGetValue((type, name, oneArg), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = Array.Find(t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic),
                    x => x.Name == name && x.GetParameters().Length <= (oneArg ? 1 : 0));
            return methods[(type, name, oneArg)] = m;
        }

        // As in Unity, an exception in a script is logged and the frame goes on.
        internal static void Run(MonoBehaviour b, MethodInfo m, object[] args)
        {
            try { m.Invoke(b, args); }
            catch (TargetInvocationException e) { Console.Error.WriteLine($"{b.GetType().Name}.{m.Name}: {e.InnerException}"); }
        }
        internal static void Call(MonoBehaviour b, string name)
        {
            var m = Method(b.GetType(), name);
            if (m != null) Run(b, m, null);
        }
        internal static void Each(string name)
        {
            foreach (var b in behaviours.ToArray()) if (b.started && b.onEnabled) Call(b, name);
        }

        internal static void Added(Component c)
        {
            if (c is not MonoBehaviour b) return;
            behaviours.Add(b);
            Activate(b);
        }
        static void Activate(MonoBehaviour b)
        {
            if (!b.go.live || b.destroyed) return;
            if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
            Sync(b);
        }

        // Calls OnEnable or OnDisable when a behaviour's active-and-enabled state has changed.
        internal static void Sync(Behaviour x, bool dying = false)
        {
            if (x is not MonoBehaviour b) return;
            bool on = b.awoken && !dying && !b.destroyed && b.enabled && b.go.live;
            if (on == b.onEnabled) return;
            b.onEnabled = on;
            Call(b, on ? "OnEnable" : "OnDisable");
        }

        // After a SetActive or SetParent: runs Awake/OnEnable or OnDisable where activeInHierarchy changed.
        internal static void Refresh(GameObject g)
        {
            bool now = g.activeInHierarchy;
            if (now == g.live) return;
            g.live = now;
            foreach (var c in g.components.ToArray())
            {
                if (c is not MonoBehaviour b) continue;
                if (now) Activate(b);
                else { Sync(b); coroutines.FindAll(r => r.owner == b).ForEach(Stop); }
            }
            foreach (var child in g.transform.children.ToArray()) Refresh(child.gameObject);
        }

        internal static void Destroy(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                foreach (var child in g.transform.children.ToArray()) Destroy(child.gameObject);
                g.live = false;
                foreach (var c in g.components.ToArray()) if (c is MonoBehaviour b) Retire(b);
                foreach (var c in g.components) c.destroyed = true;
                g.transform.parent?.children.Remove(g.transform);
                objects.Remove(g);
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour b) Retire(b);
                c.go.components.Remove(c);
            }
            o.destroyed = true;
        }
        static void Retire(MonoBehaviour b)
        {
            Sync(b, true);
            coroutines.FindAll(r => r.owner == b).ForEach(Stop);
            invokes.RemoveAll(i => i.target == b);
            behaviours.Remove(b);
            if (b.awoken) Call(b, "OnDestroy");
        }

        internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine)
        {
            if (!b.go.live)
            {
                Console.Error.WriteLine($"Coroutine couldn't be started because the game object '{b.name}' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = b, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }
        internal static void Stop(Coroutine c)
        {
            c.done = true;
            coroutines.Remove(c);
        }

        // Runs a coroutine to its next yield and records what it waits for.
        static void Step(Coroutine c)
        {
            while (true)
            {
                bool more;
                try { more = c.routine.MoveNext(); }
                catch (Exception e) { Console.Error.WriteLine($"{c.owner.GetType().Name} coroutine: {e}"); more = false; }
                if (c.done) return;
                if (!more)
                {
                    Stop(c);
                    foreach (var w in coroutines.ToArray()) if (w.wait == c && !w.done) Step(w);
                    return;
                }
                object y = c.routine.Current;
                if (y is IEnumerator nested) y = StartCoroutine(c.owner, nested);
                if (y is Coroutine inner && inner.done) continue;
                c.wait = y;
                c.frame = Time.frameCount + (y is WaitForEndOfFrame && inFrame && !endOfFrame ? 0 : 1);
                if (y is WaitForSeconds s) c.until = Time.time + s.seconds;
                return;
            }
        }

        // Resumes the coroutines waiting in this phase: WaitForFixedUpdate, WaitForEndOfFrame, or (null) the rest.
        internal static void Resume(Type phase)
        {
            foreach (var c in coroutines.ToArray())
            {
                var kind = c.wait is WaitForFixedUpdate || c.wait is WaitForEndOfFrame ? c.wait.GetType() : null;
                if (!c.done && kind == phase && c.frame <= Time.frameCount && c.wait is not Coroutine
                    && (c.wait is not WaitForSeconds || Time.time >= c.until)) Step(c);
            }
        }
    }
}
