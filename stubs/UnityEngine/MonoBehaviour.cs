// Stand-in for the Unity engine: Behaviour, MonoBehaviour (messages by name, coroutines) and the yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool on = true;
        public bool enabled
        {
            get => on;
            set { if (on == value) return; on = value; if (this is MonoBehaviour b) b.Toggle(); }
        }
        public bool isActiveAndEnabled => on && go is not null && go.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, onEn;

        // Calls the message if this type has it; false when it has not. Exceptions are logged.
        internal bool Msg(string name, object arg = null)
        {
            var (m, n) = EngineLoop.Find(GetType(), name);
            if (m == null) return false;
            try { if (m.Invoke(this, n == 0 ? null : new[] { arg }) is IEnumerator e) StartCoroutine(e); }
            catch (Exception x) { Debug.LogException(x is TargetInvocationException t ? t.InnerException : x); }
            return true;
        }

        // Awake the first time the object is active (even when disabled), then OnEnable if enabled.
        internal void Wake()
        {
            if (destroyed || !go.activeInHierarchy) return;
            if (!awoken) { awoken = true; EngineLoop.pending.Add(this); Msg("Awake"); }
            if (on && !onEn && !destroyed && go.activeInHierarchy) { onEn = true; Msg("OnEnable"); }
        }
        // The object went inactive (or is being destroyed).
        internal void Sleep()
        {
            StopAllCoroutines();
            if (onEn) { onEn = false; Msg("OnDisable"); }
        }
        internal void Toggle()
        {
            if (!awoken || destroyed || !go.activeInHierarchy) return;
            if (on && !onEn) { onEn = true; Msg("OnEnable"); }
            else if (!on && onEn) { onEn = false; Msg("OnDisable"); }
        }

        public Coroutine StartCoroutine(IEnumerator routine) => Coroutine.Start(this, routine, null);
        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            var (m, n) = EngineLoop.Find(GetType(), methodName);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            if (!go.activeInHierarchy) return Coroutine.Start(this, null, methodName);
            return Coroutine.Start(this, (IEnumerator)m.Invoke(this, n == 0 ? null : new[] { value }), methodName);
        }
        public void StopCoroutine(string methodName) => Stop(c => c.method == methodName);
        public void StopAllCoroutines() => Stop(c => true);
        void Stop(Func<Coroutine, bool> f)
        {
            foreach (var c in EngineLoop.cos) if (ReferenceEquals(c.owner, this) && !c.done && f(c)) c.done = true;
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    // As in Unity, a custom instruction is an IEnumerator that keeps yielding while keepWaiting.
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }
    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        double end = -1;
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) => waitTime = time;
        public override bool keepWaiting
        {
            get
            {
                // The wait runs on Time.ut, the unscaled clock that EngineLoop moves 1/60 s a
                // frame, not on real elapsed time as in Unity: a 0.5 s wait ends 30 frames later,
                // however fast those frames run.
                if (end < 0) end = Time.ut + waitTime;
                if (Time.ut < end - 1e-6) return true;
                end = -1;
                return false;
            }
        }
    }

    // A running coroutine: a stack of enumerators (nested routines run inside their parent) and what it waits for.
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string method;
        internal bool done;
        readonly Stack<IEnumerator> stack = new();
        int frame;
        double until = -1;
        Coroutine() { }

        internal static Coroutine Start(MonoBehaviour b, IEnumerator e, string method)
        {
            if (!b.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + b.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = b, method = method };
            c.stack.Push(e);
            EngineLoop.cos.Add(c);
            c.Step();
            return c;
        }

        internal bool Ready => !done && Time.frameCount > frame && (until < 0 || Time.t >= until - 1e-6);

        // Runs up to the next yield.
        internal void Step()
        {
            frame = Time.frameCount; until = -1;
            while (!done)
            {
                var e = stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception x) { Debug.LogException(x); done = true; return; }
                if (done) return;
                if (!more) { stack.Pop(); done = stack.Count == 0; continue; }
                switch (e.Current)
                {
                    case IEnumerator n: stack.Push(n); continue;
                    case WaitForSeconds w: until = Time.t + w.seconds; return;
                    // A yielded Coroutine falls here like any other value and waits just one
                    // frame, whereas Unity resumes only once that coroutine has finished.
                    default: return;
                }
            }
        }
    }
}
