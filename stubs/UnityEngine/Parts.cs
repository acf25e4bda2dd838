// Stands in for the Unity engine, which is not on this machine: the camera, bodies, colliders,
// renderers, sound and UI parts that the scripts use. Sound and animation print a line.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>
        /// Returns the first Camera on an active object, whether or not it is enabled or tagged
        /// MainCamera; Unity's Camera.main needs both.
        /// </summary>
        public static Camera main => Object.FindObjectOfType<Camera>();

        /// <summary>The screen's centre is the camera's centre, one unit a pixel.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + position;
    }

    /// <summary>A body of mass 1; its position and rotation are its transform's.</summary>
    public class Rigidbody2D : Component
    {
        public float gravityScale = 1;
        public Vector2 velocity;
        Vector2 force;

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }

        public float rotation
        {
            get => transform.rotation.angle;
            set => transform.rotation = Quaternion.Euler(0, 0, value);
        }

        public void AddForce(Vector2 force) => this.force += force;

        internal void Move()
        {
            velocity += (force + new Vector2(0, -9.81f) * gravityScale) * Time.deltaTime;
            position += velocity * Time.deltaTime;
            force = Vector2.zero;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class Collision2D
    {
        internal Collision2D(GameObject other) => gameObject = other;

        public GameObject gameObject { get; }
    }

    public class SpriteRenderer : Behaviour
    {
        public Color color = Color.white;

        internal override string Show() => $"sprite {(enabled ? "on" : "off")} {color}";
    }

    public class Animator : Behaviour
    {
        string state;

        public void Play(string stateName)
        {
            state = stateName;
            Console.WriteLine("animation: " + stateName);
        }

        internal override string Show() => $"animator {(enabled ? "on" : "off")} {state}";
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) => this.name = name;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play() => PlayOneShot(clip);
        public void PlayOneShot(AudioClip clip) => PlayClipAtPoint(clip, default);

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            if (clip != null) Console.WriteLine("sound: " + clip.name);
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        internal override string Show() => $"image {(enabled ? "on" : "off")}";
    }

    public class Slider : Behaviour
    {
        public float maxValue = 1;
        /// <summary>
        /// Never clamped, unlike Unity's Slider, which keeps value within its minimum and maximum.
        /// </summary>
        public float value;

        internal override string Show() => $"slider {value:F1} of {maxValue:F0}";
    }
}
