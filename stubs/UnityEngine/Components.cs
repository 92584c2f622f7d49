// Stand-in for the Unity engine: Camera, Sprite, SpriteRenderer, Animator, Rigidbody2D, audio and the inspector attributes.
// These components only keep their values (nothing is drawn, animated, simulated or heard).
using System;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        internal static Camera mainCam;
        public Color backgroundColor = new(0.19215687f, 0.3019608f, 0.4745098f, 0);
        public Camera() { if (!mainCam) mainCam = this; }
        // The first camera made; a "Main Camera" object is made when there is none.
        public static Camera main { get { if (!mainCam) mainCam = new GameObject("Main Camera", typeof(Camera)).GetComponent<Camera>(); return mainCam; } }
    }

    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class Renderer : Component { public bool enabled = true; }
    public class SpriteRenderer : Renderer { public Sprite sprite; public Color color = Color.white; }

    public sealed class Animator : Behaviour
    {
        public float speed = 1;
        // Stand-in extras: the last state asked for and the last trigger set.
        public string lastState, lastTrigger;
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) => lastState = stateName;
        public void SetTrigger(string name) => lastTrigger = name;
    }

    public enum ForceMode2D { Force, Impulse }
    // Records only: an impulse adds to the velocity at once, a force as if pushed for one fixed step (mass 1).
    public sealed class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) => velocity += force * (mode == ForceMode2D.Impulse ? 1 : Time.fixedDeltaTime);
        public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force) => angularVelocity += torque * Mathf.Rad2Deg * (mode == ForceMode2D.Impulse ? 1 : Time.fixedDeltaTime);
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute, loop, playOnAwake = true;
        public float volume = 1;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip, float volumeScale = 1) { }
    }

    public class PropertyAttribute : Attribute { }
    public sealed class HeaderAttribute : PropertyAttribute { public readonly string header; public HeaderAttribute(string header) => this.header = header; }
    public sealed class SpaceAttribute : PropertyAttribute { public readonly float height; public SpaceAttribute(float height = 8) => this.height = height; }
    public sealed class TextAreaAttribute : PropertyAttribute { public TextAreaAttribute() { } public TextAreaAttribute(int minLines, int maxLines) { } }
    public sealed class TooltipAttribute : PropertyAttribute { public readonly string tooltip; public TooltipAttribute(string tooltip) => this.tooltip = tooltip; }
    public sealed class RangeAttribute : PropertyAttribute { public readonly float min, max; public RangeAttribute(float min, float max) { this.min = min; this.max = max; } }
    public sealed class HideInInspector : Attribute { }
    public sealed class SerializeField : Attribute { }
}
