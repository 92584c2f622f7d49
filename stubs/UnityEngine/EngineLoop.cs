// Stand-in for the Unity engine: the frame loop and the registry of live objects. EngineLoop is a stand-in extra
// for hosts (the example and tests); game code does not call it.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static List<GameObject> objs = new();
        internal static List<MonoBehaviour> all = new();
        internal static List<MonoBehaviour> pending = new();
        internal static List<Coroutine> cos = new();
        internal static List<Object> destroys = new();
        internal static bool inFrame, dirty;
        static double acc;
        static readonly Dictionary<(Type, string), (MethodInfo, int)> cache = new();

        // Runs round(seconds * 60) frames of 1/60 s of unscaled time, as fast as the CPU goes.
        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds * 60.0); i > 0; i--) Frame();
        }

        static void Frame()
        {
            inFrame = true;
            Time.frameCount++;
            Time.ut += Time.Frame;
            Time.t += Time.Frame * Time.timeScale;
            var ps = pending;
            pending = new();
            foreach (var b in ps)
            {
                if (b.destroyed || b.started) continue;
                if (b.isActiveAndEnabled) { b.started = true; b.Msg("Start"); }
                else pending.Add(b);
            }
            acc += Time.Frame * Time.timeScale;
            while (acc >= Time.fixedDeltaTime - 1e-9)
            {
                acc -= Time.fixedDeltaTime;
                Time.inFixed = true;
                Pass("FixedUpdate");
                Time.inFixed = false;
            }
            Pass("Update");
            foreach (var c in cos.ToArray()) if (c.Ready) c.Step();
            cos.RemoveAll(c => c.done);
            inFrame = false;
            var due = destroys;
            destroys = new();
            foreach (var o in due) Object.DestroyNow(o);
            if (dirty) { dirty = false; all.RemoveAll(b => b.destroyed); objs.RemoveAll(g => g.destroyed); }
        }

        static void Pass(string m)
        {
            foreach (var b in all.ToArray())
                if (b.started && b.on && !b.destroyed && Find(b.GetType(), m).Item1 != null && b.go.activeInHierarchy) b.Msg(m);
        }

        internal static void Send(string m)
        {
            foreach (var b in all.ToArray()) if (b.awoken && !b.destroyed && b.go.activeInHierarchy) b.Msg(m);
        }

        // Forgets every object, behaviour, coroutine and pending Destroy without messages (the forgotten objects
        // become Unity-null) and puts Time, Debug.ErrorCount, PlayerPrefs, WWW.Handler, Camera.main, Screen and the
        // purchasing stand-in's paid switch back.
        public static void Reset()
        {
            foreach (var g in objs) { g.destroyed = true; foreach (var c in g.comps) c.destroyed = true; }
            objs.Clear(); all.Clear(); pending.Clear(); cos.Clear(); destroys.Clear();
            inFrame = dirty = false;
            acc = 0;
            Time.t = Time.ut = 0; Time.frameCount = 0; Time.timeScale = 1; Time.fixedDeltaTime = 0.02f;
            Debug.ErrorCount = 0;
            PlayerPrefs.cache = null;
            WWW.Handler = null;
            Camera.mainCam = null;
            Purchasing.UnityPurchasing.nextPaid = false;
            Screen.width = 1080; Screen.height = 1920;
        }

        // Message lookup by name on the type and its bases (most derived first, private included), cached per type.
        internal static (MethodInfo, int) Find(Type type, string name)
        {
            if (cache.TryGetValue((type, name), out var r)) return r;
            for (var t = type; r.Item1 == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) { r = (m, m.GetParameters().Length); break; }
            return cache[(type, name)] = r;
        }

        internal static void Changed(GameObject g, bool was)
        {
            bool now = g.activeInHierarchy;
            if (now && !was) Activate(g);
            else if (was && !now) Deactivate(g);
        }

        // Walks the subtree parents first; each step re-checks, as a message may have changed things.
        internal static void Activate(GameObject g)
        {
            if (!g.activeInHierarchy) return;
            foreach (var c in g.comps.ToArray()) if (c is MonoBehaviour b) b.Wake();
            foreach (var t in g.transform.children.ToArray()) if (t.go.active) Activate(t.go);
        }

        static void Deactivate(GameObject g)
        {
            foreach (var c in g.comps.ToArray()) if (c is MonoBehaviour b) b.Sleep();
            foreach (var t in g.transform.children.ToArray()) if (t.go.active) Deactivate(t.go);
        }
    }
}
