//stand-in for the Unity engine: vectors, bodies, contacts, sprites, sound and UI; no physics solving, rendering or sound
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        /// <summary>
        /// Any index but 0 gives y here; Unity throws for an index other than 0 or 1.
        /// </summary>
        public float this[int i] => i == 0 ? x : y;
        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 up => new Vector2(0, 1);
        public static Vector2 right => new Vector2(1, 0);
        public float magnitude => MathF.Sqrt(x * x + y * y);

        public static Vector2 operator *(Vector2 v, float f) => new Vector2(v.x * f, v.y * f);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        public static Vector2 ClampMagnitude(Vector2 vector, float maxLength)
        {
            return vector.magnitude > maxLength ? vector * (maxLength / vector.magnitude) : vector;
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public struct Quaternion
    {
    }

    /// <summary>
    /// Nothing pulls the body down here, while Unity's Rigidbody2D starts with gravity on;
    /// Engine.Frame only moves it by its velocity.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        //no mass or physics step: a force is one push on the velocity
        public void AddForce(Vector2 force)
        {
            velocity += force;
        }
    }

    public class Collider2D : Component
    {
    }

    //what physics reports of the other object in a contact
    public class Collision2D
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    //plays nothing: only notes that it played
    public class AudioSource : Component
    {
        public int timesPlayed;

        public void Play()
        {
            timesPlayed++;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Button : Component
    {
        public bool interactable = true;
    }
}
