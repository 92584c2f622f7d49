// Stand-in for the Unity engine: Object (Unity null check, Instantiate, Destroy), GameObject and Component.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { DontRequireReceiver }

    public class Object
    {
        string _name = "";
        internal bool destroyed;
        public virtual string name { get => _name; set => _name = value; }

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

        static T Clone<T>(T original, Transform parent, Vector3 pos, Quaternion rot, bool world) where T : Object
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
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

        // Copies what Unity's serializer would: public fields of game types, every field of the
        // stand-in's own components (the engine's bookkeeping sits in Component/Behaviour/MonoBehaviour, not walked).
        static void Fields(Component s, Component d, Dictionary<Object, Object> map)
        {
            if (s is Behaviour b) ((Behaviour)d).on = b.on;
            for (var t = s.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool own = t.Assembly == typeof(Object).Assembly;
                // Unlike Unity, private fields of game types, [SerializeField] ones too, are not
                // copied, and a public List or other class value is left as the copy's own field
                // initializer made it instead of being copied.
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((own || f.IsPublic && !f.IsInitOnly && !f.FieldType.IsInterface)
                        && Conv(f.GetValue(s), map, out var v)) f.SetValue(d, v);
            }
        }

        // References into the copied tree point at their copies; arrays are new; other classes are not copied.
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
            }
            return v.GetType().IsValueType;
        }

        // Destroyed at the end of the current frame; at once outside a frame.
        public static void Destroy(Object obj)
        {
            if (!obj) return;
            if (EngineLoop.inFrame) EngineLoop.destroys.Add(obj);
            else DestroyNow(obj);
        }

        internal static void DestroyNow(Object o)
        {
            if (!o) return;
            var dead = new List<Object>();
            // Only a GameObject is taken apart here: destroying a component alone marks nothing
            // and sends no message, so it stays attached and live, whereas Unity removes it from
            // its GameObject.
            if (o is GameObject g) Kill(g, dead);
            foreach (var d in dead) d.destroyed = true;
            if (o is GameObject g2) g2.transform.Detach();
            EngineLoop.dirty = true;
        }

        /// <summary>
        /// Destruction sends only OnDisable, through Sleep, which also stops coroutines; OnDestroy
        /// is never called here, unlike Unity, which sends it to each awoken behaviour being
        /// destroyed.
        /// </summary>
        static void End(MonoBehaviour b) { b.Sleep(); }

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

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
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

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (activeInHierarchy)
                foreach (var c in comps.ToArray()) if (c is MonoBehaviour b && !b.destroyed) b.Msg(methodName, value);
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go?.name; set => go.name = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
    }
}
