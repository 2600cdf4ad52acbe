// Stand-in for the Unity engine: the built-in components and assets that the game's scripts use.
// Nothing is drawn or heard: renderers, audio and the animator keep what they are given.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class LineRenderer : Behaviour
    {
        readonly Vector3[] positions = new Vector3[2];
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }

    public class Animator : Behaviour
    {
        public readonly List<string> triggers = new();
        public void SetTrigger(string name) => triggers.Add(name);
    }

    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1, mass = 1;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) =>
            velocity += force * ((mode == ForceMode2D.Force ? Time.deltaTime : 1) / mass);
    }

    public class Collider2D : Component { }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class Collision2D
    {
        public Collider2D collider;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault();

        /// <summary>
        /// The screen is 1920x1080 pixels, (0, 0) at its bottom left, and orthographicSize world
        /// units from its middle to its top; the point keeps the camera's depth.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 point) =>
            transform.position + new Vector3((point.x - 960) * orthographicSize / 540, (point.y - 540) * orthographicSize / 540);
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }
}
