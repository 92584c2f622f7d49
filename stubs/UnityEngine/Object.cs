// Stand-in for the Unity engine: Object (Unity null check, Instantiate, Destroy), GameObject and Component.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Object
    {
        string _name = "";
        internal bool destroyed;
        public virtual string name { get => _name; set => _name = value; }
        public override string ToString() => name;

        static bool Alive(Object o) => o is not null && !o.destroyed;
        public static implicit operator bool(Object o) => Alive(o);
        // A destroyed object equals null, as Unity's null check.
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object u ? this == u : o is null && !Alive(this);
        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original) where T : Object
        {
            var t = original is GameObject g ? g.transform : (original as Component)?.transform;
            return Clone(original, null, t is null ? default : t.position, t is null ? Quaternion.identity : t.rotation, true);
        }
        // Local values are kept under the new parent (Unity's instantiateInWorldSpace = false).
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Clone(original, parent, default, default, false);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Clone(original, null, position, rotation, true);

        static T Clone<T>(T original, Transform parent, Vector3 pos, Quaternion rot, bool world) where T : Object
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src is null) return (T)((Object)original).MemberwiseClone();
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component, Component)>();
            var copy = Copy(src, map, pairs);
            foreach (var (s, d) in pairs) Fields(s, d, map);
            copy.name += "(Clone)";
            var ct = copy.transform;
            if (parent is not null) { ct._parent = parent; parent.children.Add(ct); }
            if (world) { ct.position = pos; ct.rotation = rot; }
            EngineLoop.Activate(copy);
            return (T)map[original];
        }

        static GameObject Copy(GameObject s, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            Transform st = s.transform;
            var g = new GameObject(s.name, st is RectTransform) { active = s.active };
            Transform dt = g.transform;
            map[s] = g; map[st] = dt;
            dt.localPosition = st.localPosition; dt.localRotation = st.localRotation; dt.localScale = st.localScale;
            if (st is RectTransform sr) ((RectTransform)dt).sizeDelta = sr.sizeDelta;
            foreach (var c in s.comps)
                if (c is not Transform && !c.destroyed) { var d = g.Add(c.GetType()); map[c] = d; pairs.Add((c, d)); }
            foreach (var ch in st.children) { var ct = Copy(ch.go, map, pairs).transform; ct._parent = dt; dt.children.Add(ct); }
            return g;
        }

        // Copies what Unity's serializer would: public / [SerializeField] fields of game types, every field of the
        // stand-in's own components (the engine's bookkeeping sits in Component/Behaviour/MonoBehaviour, not walked).
        static void Fields(Component s, Component d, Dictionary<Object, Object> map)
        {
            if (s is Behaviour b) ((Behaviour)d).on = b.on;
            for (var t = s.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool own = t.Assembly == typeof(Object).Assembly;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((own || (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly && !f.FieldType.IsInterface)
                        && Conv(f.GetValue(s), map, out var v)) f.SetValue(d, v);
            }
        }

        // References into the copied tree point at their copies; arrays and lists are new; other classes are not copied.
        static bool Conv(object v, Dictionary<Object, Object> map, out object r)
        {
            r = v;
            switch (v)
            {
                case null: case string: return true;
                case Object o: if (map.TryGetValue(o, out var m)) r = m; return true;
                case Array a:
                    var n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) { Conv(a.GetValue(i), map, out var e); n.SetValue(e, i); }
                    r = n; return true;
                case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var nl = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var x in l) { Conv(x, map, out var e); nl.Add(e); }
                    r = nl; return true;
            }
            return v.GetType().IsValueType;
        }

        // Destroyed at the end of the current frame (or after t seconds of game time); at once outside a frame.
        public static void Destroy(Object obj, float t = 0f)
        {
            if (!obj) return;
            if (t > 0 || EngineLoop.inFrame) EngineLoop.destroys.Add((obj, Time.t + t));
            else DestroyNow(obj);
        }

        internal static void DestroyNow(Object o)
        {
            if (!o) return;
            if (o is Transform) { Debug.LogError("Can't destroy Transform component of '" + o.name + "'."); return; }
            var dead = new List<Object>();
            if (o is GameObject g) Kill(g, dead);
            else if (o is Component c) { dead.Add(c); if (c is MonoBehaviour b) End(b); c.go.comps.Remove(c); }
            else dead.Add(o);
            foreach (var d in dead) d.destroyed = true;
            if (o is GameObject g2) g2.transform.Detach();
            EngineLoop.dirty = true;
        }

        static void End(MonoBehaviour b) { b.Sleep(); if (b.awoken) b.Msg("OnDestroy"); }

        // Messages go to the whole subtree first; everything becomes Unity-null after.
        static void Kill(GameObject g, List<Object> dead)
        {
            dead.Add(g);
            foreach (var c in g.comps.ToArray()) { dead.Add(c); if (c is MonoBehaviour b) End(b); }
            foreach (var t in g.transform.children.ToArray()) Kill(t.go, dead);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new();
        internal bool active = true;
        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        public GameObject(string name, params Type[] components) : this(name, Array.IndexOf(components, typeof(RectTransform)) >= 0)
        {
            foreach (var t in components) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }
        internal GameObject(string name, bool rect)
        {
            this.name = name;
            transform = rect ? new RectTransform() : new Transform();
            transform.go = this;
            comps.Add(transform);
            EngineLoop.objs.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform._parent is not { } p || p.go.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            EngineLoop.Changed(this, was);
        }

        public T GetComponent<T>()
        {
            foreach (var c in comps) if (c is T t && !c.destroyed) return t;
            return default;
        }
        public Component GetComponent(Type type)
        {
            foreach (var c in comps) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }
        // Depth first, this object first; only active objects unless includeInactive.
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            if (!includeInactive && !activeInHierarchy) return default;
            var r = GetComponent<T>();
            if (r != null) return r;
            foreach (var ch in transform.children)
                if ((r = ch.go.GetComponentInChildren<T>(includeInactive)) != null) return r;
            return default;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform)) { if (transform is not RectTransform) SwapRect(); return transform; }
            var c = Add(type);
            if (c is MonoBehaviour b) b.Wake();
            return c;
        }

        internal Component Add(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            comps.Add(c);
            if (c is MonoBehaviour b) EngineLoop.all.Add(b);
            return c;
        }

        // The plain Transform becomes a RectTransform keeping parent, children and local values.
        void SwapRect()
        {
            Transform o = transform;
            var n = new RectTransform { go = this, _parent = o._parent, localPosition = o.localPosition, localRotation = o.localRotation, localScale = o.localScale };
            n.children.AddRange(o.children);
            foreach (var ch in n.children) ch._parent = n;
            if (o._parent is { } p) p.children[p.children.IndexOf(o)] = n;
            comps[0] = transform = n;
            o.destroyed = true;
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool got = false;
            if (activeInHierarchy)
                foreach (var c in comps.ToArray()) if (c is MonoBehaviour b && !b.destroyed) got |= b.Msg(methodName, value);
            if (!got && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go?.name; set => go.name = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(Type type) => go.GetComponent(type);
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => go.SendMessage(methodName, value, options);
        public void SendMessage(string methodName, SendMessageOptions options) => go.SendMessage(methodName, null, options);
    }
}
