// Stand-in for Unity's built-in components with plain state: Camera (orthographic conversions),
// Canvas, Animator, AudioSource, ParticleSystem, SpriteRenderer and blank Sprites, and 2D physics
// with BoxCollider2D boxes (trigger messages are sent by Engine.cs).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>
        /// The active camera tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }

        private float UnitsPerPixel => 2 * orthographicSize / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 p = transform.position;
            return new Vector3(p.x + (position.x - Screen.width / 2f) * UnitsPerPixel, p.y + (position.y - Screen.height / 2f) * UnitsPerPixel, position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = transform.position;
            return new Vector3((position.x - p.x) / UnitsPerPixel + Screen.width / 2f, (position.y - p.y) / UnitsPerPixel + Screen.height / 2f, 0);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position) => new Vector3(position.x / Screen.width, position.y / Screen.height, 0);
    }

    public class Canvas : Behaviour
    {
    }

    public class Animator : Behaviour
    {
        internal Dictionary<string, bool> bools = new Dictionary<string, bool>();
        internal List<string> triggers = new List<string>();

        public bool GetBool(string name) => name != null && bools.TryGetValue(name, out bool value) && value;

        public void SetBool(string name, bool value)
        {
            if (name != null)
            {
                bools[name] = value;
            }
        }

        public void SetTrigger(string name) => triggers.Add(name);

        /// <summary>
        /// Triggers set so far, for the host to show.
        /// </summary>
        public IReadOnlyList<string> Triggers => triggers;

        internal override Component CloneComponent()
        {
            Animator copy = (Animator)base.CloneComponent();
            copy.bools = new Dictionary<string, bool>(bools);
            copy.triggers = new List<string>(triggers);
            return copy;
        }
    }

    /// <summary>
    /// Plays from Play until Stop.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    /// <summary>
    /// Plays for duration seconds of game time after Play, or until Stop.
    /// </summary>
    public class ParticleSystem : Component
    {
        public float duration = 1;
        public Color startColor = Color.white;
        private double playingUntil = -1;

        public bool isPlaying => Engine.time < playingUntil;

        public void Play() => playingUntil = Engine.time + duration;
        public void Stop() => playingUntil = -1;
    }

    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        private Vector2 Center => (Vector2)transform.position + offset;

        internal bool Overlaps(BoxCollider2D other)
        {
            Vector2 d = Center - other.Center;
            return System.Math.Abs(d.x) < (size.x + other.size.x) / 2 && System.Math.Abs(d.y) < (size.y + other.size.y) / 2;
        }

        internal bool Contains(Vector2 point)
        {
            Vector2 d = point - Center;
            return System.Math.Abs(d.x) <= size.x / 2 && System.Math.Abs(d.y) <= size.y / 2;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Transform transform => collider == null ? null : collider.transform;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        internal static List<BoxCollider2D> Colliders()
        {
            return Engine.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<BoxCollider2D>()).Where(c => c.enabled).ToList();
        }

        /// <summary>
        /// With a zero direction and distance: the smallest collider containing the point.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            BoxCollider2D best = null;
            foreach (BoxCollider2D box in Colliders().Where(c => c.Contains(origin)))
            {
                if (best == null || box.size.x * box.size.y < best.size.x * best.size.y)
                {
                    best = box;
                }
            }
            return new RaycastHit2D { collider = best };
        }
    }
}
