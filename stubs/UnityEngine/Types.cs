// A plain stand-in for Unity, not the engine: vectors, 2D bodies and contacts, animation, sound and
// sprites. Nothing is simulated: bodies keep their values, and a sound prints what plays.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator -(Vector2 v) => new Vector2(-v.x, -v.y);
        public static Vector2 operator *(Vector2 v, float d) => new Vector2(v.x * d, v.y * d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.###}, {1:0.###})", x, y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 v, float d) => new Vector3(v.x * d, v.y * d, v.z * d);
        /// <summary>
        /// Prints only x and y, whereas Unity's Vector3 prints all three components.
        /// </summary>
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.###}, {1:0.###})", x, y);
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public float mass { get; set; } = 1;
        public float gravityScale { get; set; } = 1;
        public bool simulated { get; set; } = true;
        public Vector2 velocity { get; set; }

        /// <summary>An impulse adds force / mass to the velocity; a force acts over one step.</summary>
        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            var scale = (mode == ForceMode2D.Impulse ? 1 : Time.deltaTime) / mass;
            velocity = new Vector2(velocity.x + force.x * scale, velocity.y + force.y * scale);
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
    }

    public class Effector2D : Behaviour { }

    public class HingeJoint2D : Behaviour
    {
        public bool useMotor { get; set; }
    }

    public class Collision2D
    {
        public GameObject gameObject { get; set; }
        public Rigidbody2D rigidbody { get; set; }
        /// <summary>
        /// These are settable here so that contacts can be built by hand; Unity's are read-only and
        /// filled in by physics.
        /// </summary>
        public ContactPoint2D[] contacts { get; set; }
    }

    public struct ContactPoint2D
    {
        public Vector2 normal { get; set; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> integers = new Dictionary<string, int>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetInteger(string name, int value) => integers[name] = value;
        public int GetInteger(string name) => integers.TryGetValue(name, out var value) ? value : 0;
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        /// <summary>
        /// Ignores the clip argument and only prints the source's name, whereas Unity plays the
        /// given clip.
        /// </summary>
        public void PlayOneShot(AudioClip clip) => Console.WriteLine($"sound: {name}");
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
    }
}
