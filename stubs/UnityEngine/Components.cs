// Stand-in for the Unity engine: time, input, sprites, sounds, particles and 2D bodies as the
// scripts use them, the UI Text and the analytics service. Sounds and analytics events print.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// The fixed step, which FixedUpdate and Update both see.
        /// </summary>
        public static float deltaTime => 0.02f;

        public static float time { get; internal set; }
    }

    public enum KeyCode
    {
        UpArrow,
        DownArrow,
        RightArrow,
        LeftArrow,
        Space,
        Escape,
        Q
    }

    public static class Input
    {
        /// <summary>
        /// The keys held down, set by the host.
        /// </summary>
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

        /// <summary>
        /// The device's tilt, set by the host.
        /// </summary>
        public static Vector3 acceleration;

        public static bool GetKey(KeyCode key) => held.Contains(key);
    }

    public static class Application
    {
        /// <summary>
        /// Whether Quit was called, for the host to end on.
        /// </summary>
        public static bool quitCalled;

        public static void Quit()
        {
            quitCalled = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>
    /// A blank placeholder for a sprite's art.
    /// </summary>
    public class Sprite
    {
        public string name;

        public Sprite(string name)
        {
            this.name = name;
        }
    }

    /// <summary>
    /// A blank placeholder for a sound.
    /// </summary>
    public class AudioClip
    {
        public string name;

        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public bool enabled = true;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1;

        /// <summary>
        /// Each clip played, in order.
        /// </summary>
        public readonly List<AudioClip> played = new List<AudioClip>();

        public void Play()
        {
            played.Add(clip);
            Console.WriteLine($"sound: {clip?.name} at volume {volume} ({gameObject.name})");
        }

        public void Pause()
        {
        }
    }

    public class ParticleSystem : Component
    {
        private float rate;

        public EmissionModule emission => new EmissionModule(this);

        /// <summary>
        /// A copy that sets its particle system's own emission rate.
        /// </summary>
        public struct EmissionModule
        {
            private readonly ParticleSystem system;

            internal EmissionModule(ParticleSystem system)
            {
                this.system = system;
            }

            public float rateOverTime
            {
                get => system.rate;
                set => system.rate = value;
            }
        }
    }

    /// <summary>
    /// A body seen from above: no gravity, forces of one step over the mass, slowed by drag.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public float mass = 1;
        public float drag;
        public Vector2 velocity;
        private Vector2 force;

        public void AddForce(Vector2 force)
        {
            this.force += force;
        }

        internal void Simulate()
        {
            velocity = (velocity + force * (Time.deltaTime / mass)) * (1 / (1 + drag * Time.deltaTime));
            transform.position += new Vector3(velocity.x, velocity.y, 0) * Time.deltaTime;
            force = Vector2.zero;
        }
    }

    /// <summary>
    /// Raised only for 3D trigger colliders, which this 2D scene has none of.
    /// </summary>
    public class Collider : Component
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }
}

namespace UnityEngine.Analytics
{
    /// <summary>
    /// The analytics service: prints each event and keeps it.
    /// </summary>
    public static class Analytics
    {
        public static readonly List<(string name, IDictionary<string, object> data)> events = new List<(string, IDictionary<string, object>)>();

        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            events.Add((customEventName, eventData));
            Console.WriteLine($"analytics: {customEventName} " + string.Join(", ", eventData.Select(e => $"{e.Key}={e.Value}")));
        }
    }
}
