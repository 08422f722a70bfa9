// A stand-in for Unity's engine: the built-in components that the scripts use, in their plainest
// form. Nothing is drawn or heard: sprites, sounds and animations only keep their state.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public RigidbodyConstraints2D constraints;

        /// <summary>A force over one physics step, on a mass of 1.</summary>
        public void AddForce(Vector2 force) => velocity += force * Engine.step;
    }

    /// <summary>An axis-aligned box at the object's position plus offset.</summary>
    public class Collider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;
        public bool isTrigger;
        public Bounds bounds => new Bounds(transform.position + (Vector3)offset, size);
    }

    public class BoxCollider2D : Collider2D { }

    public class CapsuleCollider2D : Collider2D { }

    public class Collision2D
    {
        public Collider2D collider { get; }
        public GameObject gameObject => collider.gameObject;
        internal Collision2D(Collider2D collider) { this.collider = collider; }
    }

    /// <summary>Orthographic, on a screen of 800 × 600 pixels with (0, 0) at the bottom left.</summary>
    public class Camera : Component
    {
        public float orthographicSize = 5;

        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(camera => camera.CompareTag("MainCamera"));

        float unitsPerPixel => orthographicSize * 2 / 600;

        public Vector3 ScreenToWorldPoint(Vector3 point) =>
            transform.position + new Vector3((point.x - 400) * unitsPerPixel, (point.y - 300) * unitsPerPixel, point.z);

        public Vector3 WorldToScreenPoint(Vector3 point)
        {
            Vector3 distance = point - transform.position;
            return new Vector3(distance.x / unitsPerPixel + 400, distance.y / unitsPerPixel + 300, distance.z);
        }
    }

    /// <summary>Keeps its playing time, which the engine advances each frame while it plays.</summary>
    public class AudioSource : Component
    {
        public float time;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            time = 0;
            isPlaying = true;
        }

        public void Pause() => isPlaying = false;
    }

    /// <summary>Keeps bools and triggers by name; GetBool reads both.</summary>
    public class Animator : Component
    {
        readonly Dictionary<string, bool> values = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => values[name] = value;
        public bool GetBool(string name) => values.TryGetValue(name, out bool value) && value;
        public void SetTrigger(string name) => values[name] = true;
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public class SpriteRenderer : Component
    {
        public bool flipX;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Sprite : Object { }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Sprite sprite;
    }

    public class InputField : Component
    {
        public string text = "";
    }
}
