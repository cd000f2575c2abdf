// Stand-in for the Unity engine, not Unity: physics, audio, animation and rendering components
// kept plain (no physics solver, no audio output, no renderer), with only what the scripts call.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        [NoCopy] internal Vector2 force;
        [NoCopy] internal float torque;
        /// <summary>Applied in the next fixed step (mass 1).</summary>
        public void AddForce(Vector2 force) => this.force += force;
        public void AddTorque(float torque) => this.torque += torque;
    }

    public class Collider2D : Behaviour { }
    public class BoxCollider2D : Collider2D { }
    public class CapsuleCollider2D : Collider2D { }

    public class Collision2D
    {
        public Collision2D(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; }
    }

    public static class Physics2D
    {
        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2) => EngineHost.ignored.Add((collider1, collider2));
    }

    /// <summary>A placeholder sound: a name and a length of one second.</summary>
    public class AudioClip : Object
    {
        public float length = 1f;
    }

    public static class AudioListener
    {
        public static bool pause { get; set; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float pitch { get; set; } = 1f;
        public float volume { get; set; } = 1f;
        public bool mute { get; set; }
        public bool loop { get; set; }
        [NoCopy] bool playing;
        [NoCopy] float end;

        public bool isPlaying => playing && (loop || Time.time < end);
        public void Play() => Begin(clip);
        public void PlayOneShot(AudioClip clip) => Begin(clip);
        public void Stop() => playing = false;

        void Begin(AudioClip sound)
        {
            playing = true;
            end = Time.time + (sound != null ? sound.length : 0f);
            if (sound != null) EngineHost.started.Add((this, sound));
        }

        /// <summary>Checked when the frame's audio is mixed, at its end, as Unity's mixer would.</summary>
        internal bool audible => enabled && !destroyed && gameObject.activeInHierarchy && !mute && !AudioListener.pause && volume > 0f;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool enabled { get; set; } = true;
    }

    public class ParticleSystem : Component
    {
        int maxParticlesValue = 1000;
        public bool isPlaying { get; private set; }
        public MainModule main => new MainModule(this);
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;

        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }
            public int maxParticles { get => system.maxParticlesValue; set => system.maxParticlesValue = value; }
        }
    }
}
