// Stand-in for the Unity engine: Camera, Sprite, SpriteRenderer, Animator, Rigidbody2D, audio and the inspector attributes.
// These components only keep their values (nothing is drawn, animated, simulated or heard).
using System;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        internal static Camera mainCam;
        public Color backgroundColor;
        // A "Main Camera" object is made when there is none.
        public static Camera main { get { if (!mainCam) mainCam = new GameObject("Main Camera", typeof(Camera)).GetComponent<Camera>(); return mainCam; } }
    }

    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class Renderer : Component { public bool enabled = true; }
    public class SpriteRenderer : Renderer { public Color color = Color.white; }

    public sealed class Animator : Behaviour
    {
        public void Play(string stateName) { }
    }

    public enum ForceMode2D { Impulse }
    public sealed class Rigidbody2D : Component
    {
        public void AddForce(Vector2 force, ForceMode2D mode) { }
        public void AddTorque(float torque) { }
    }

    public sealed class AudioSource : Behaviour
    {
        public bool mute;
        public void Play() { }
        public void PlayOneShot(AudioClip clip) { }
    }

    public class PropertyAttribute : Attribute { }
    public sealed class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
    public sealed class SpaceAttribute : PropertyAttribute { public SpaceAttribute(float height = 8) { } }
    public sealed class TextAreaAttribute : PropertyAttribute { public TextAreaAttribute() { } }
    public sealed class HideInInspector : Attribute { }
}
