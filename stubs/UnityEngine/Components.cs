// Stand-in for Unity's physics, rendering, particle, sound and animation components. Nothing is
// simulated: they hold their values so the host can show them.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType { get; set; }
        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
    }

    public class SpringJoint2D : Behaviour
    {
        public Vector2 anchor { get; set; }
        public Vector2 connectedAnchor { get; set; }
        public Rigidbody2D connectedBody { get; set; }
        public float breakTorque { get; set; } = float.PositiveInfinity;
    }

    public class Collider2D : Behaviour { }

    public class Collision2D
    {
        public Collision2D(GameObject other)
        {
            gameObject = other;
            collider = other.GetComponent<Collider2D>();
        }

        public GameObject gameObject { get; }
        public Collider2D collider { get; }
    }

    public class Camera : Behaviour
    {
        public int cullingMask { get; set; } = -1;
        public float orthographicSize { get; set; } = 5;
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Color color { get; set; } = Color.white;
        public Sprite sprite { get; set; }
    }

    public class ParticleSystem : Component
    {
        float playedAt = float.NegativeInfinity;

        // Plays for its duration of 1 second of scaled time.
        public bool isPlaying => Time.time < playedAt + 1;

        public void Play() => playedAt = Time.time;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool mute { get; set; }

        // The host's view: the clips played so far, in order.
        public List<AudioClip> played { get; } = new List<AudioClip>();

        public void Play() => played.Add(clip);
    }

    public class Animator : Behaviour
    {
        public void Play(string stateName, int layer) { }
    }
}
