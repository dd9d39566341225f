// Stands in for the game engine: bodies, sphere colliders, rays, the top-down camera and the device
// input that the host sets.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        /// <summary>
        /// Mass is ignored and velocity changes at once, unlike Unity, which divides by mass and
        /// applies the force at the next physics step.
        /// </summary>
        public void AddForce(Vector3 force) => velocity += force * Time.deltaTime;
        public void Sleep() => velocity = Vector3.zero;
    }

    /// <summary>A sphere around the object's position.</summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public float radius = 0.5f;
    }

    /// <summary>
    /// A capsule is tested as a plain sphere of the inherited radius here, unlike Unity, where a
    /// capsule also has a height and axis.
    /// </summary>
    public class CapsuleCollider : Collider { }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public Transform transform { get; internal set; }
    }

    public static class Physics
    {
        /// <summary>The nearest enabled collider along the ray, with no range limit; as in the engine,
        /// a collider that holds the origin is not hit.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = default;
            var d = direction * (1f / direction.magnitude);
            float nearest = float.MaxValue;
            foreach (var c in Engine.components.OfType<Collider>().Where(c => c.enabled && Engine.Live(c)))
            {
                var m = origin - c.transform.position;
                float b = Vector3.Dot(m, d), disc = b * b - (m.sqrMagnitude - c.radius * c.radius);
                float along = -b - MathF.Sqrt(disc);
                if (disc < 0f || along < 0f || along >= nearest) continue;
                nearest = along;
                hitInfo = new RaycastHit { point = origin + d * along, transform = c.transform };
            }
            return nearest < float.MaxValue;
        }
    }

    /// <summary>Looks straight down on the x-z field from its position, orthographic.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 11f;
        /// <summary>
        /// The aspect starts at a fixed value here, unlike Unity, where it follows the screen's
        /// width over height unless set.
        /// </summary>
        public float aspect = 9f / 22f;

        public static Camera main => Engine.components.OfType<Camera>().FirstOrDefault(c => c.enabled && Engine.Live(c) && c.gameObject.CompareTag("MainCamera"));

        public Vector3 WorldToViewportPoint(Vector3 position) => new Vector3(
            (position.x - transform.position.x) / (2f * orthographicSize * aspect) + 0.5f,
            (position.z - transform.position.z) / (2f * orthographicSize) + 0.5f,
            transform.position.y - position.y);

        public Vector3 ViewportToWorldPoint(Vector3 position) => new Vector3(
            transform.position.x + (position.x - 0.5f) * 2f * orthographicSize * aspect,
            transform.position.y - position.z,
            transform.position.z + (position.y - 0.5f) * 2f * orthographicSize);
    }

    public static class Input
    {
        internal static Touch[] touches = new Touch[0];
        public static Vector3 acceleration { get; internal set; }
        public static Gyroscope gyro { get; } = new Gyroscope();
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
    }

    public class Gyroscope
    {
        public bool enabled;
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 deltaPosition;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
}
