// Stand-in for the Unity engine: Transform and RectTransform. A world position is the parent's world position plus
// the local position (rotation and scale are kept but not applied to positions); rotation = parent.rotation * localRotation.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform _parent;
        internal readonly List<Transform> children = new();
        internal Transform() { }

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 position
        {
            get => _parent is { } p ? p.position + localPosition : localPosition;
            set => localPosition = _parent is { } p ? value - p.position : value;
        }
        public Quaternion rotation
        {
            get => _parent is { } p ? p.rotation * localRotation : localRotation;
            set => localRotation = _parent is { } p ? Quaternion.Inverse(p.rotation) * value : value;
        }
        public Vector3 localEulerAngles { set => localRotation = Quaternion.Euler(value); }
        // Setting up turns z only, so the local up axis points along the vector's x/y.
        public Vector3 up
        {
            set => rotation = Quaternion.Euler(0, 0, Mathf.Atan2(-value.x, value.y) * Mathf.Rad2Deg);
        }

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            bool was = go.activeInHierarchy;
            Detach();
            if (p is not null) { _parent = p; p.children.Add(this); }
            if (worldPositionStays) { position = pos; rotation = rot; }
            EngineLoop.Changed(go, was);
        }
        internal void Detach() { _parent?.children.Remove(this); _parent = null; }

        // "a/b" paths, direct children only at each step.
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (var part in n.Split('/'))
                if ((t = t.children.Find(c => c.name == part)) is null) return null;
            return t;
        }

        public void SetAsFirstSibling() { if (_parent is { } p) { p.children.Remove(this); p.children.Insert(0, this); } }
        public void SetAsLastSibling() { if (_parent is { } p) { p.children.Remove(this); p.children.Add(this); } }
    }

    public sealed class RectTransform : Transform
    {
        internal RectTransform() { }
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
        public Vector3 anchoredPosition3D { set => localPosition = value; }
        public Vector2 sizeDelta { get; set; }
    }
}
