// Stand-in for Unity's built-in components (UnityEngine, UnityEngine.UI): Transform, renderers,
// lights, audio, camera, colliders, plain physics and UI Text. Not Unity: nothing is drawn or heard;
// what a player would see or hear is printed.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component
    {
        private readonly List<Transform> children = new List<Transform>();
        private Vector3 localAngles;
        public Vector3 localPosition;
        public Transform parent { get; private set; }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.TransformDirection(localPosition);
            set => localPosition = parent == null ? value : Turn(parent.eulerAngles, value - parent.position, true);
        }

        /// <summary>Kept in 0 to 360. A child's angles add to its parent's, exact for turns about one axis.</summary>
        public Vector3 localEulerAngles
        {
            get => localAngles;
            set => localAngles = Wrap(value);
        }

        public Vector3 eulerAngles
        {
            get => parent == null ? localAngles : Wrap(parent.eulerAngles + localAngles);
            set => localEulerAngles = parent == null ? value : value - parent.eulerAngles;
        }

        public Vector3 right => TransformDirection(Vector3.right);

        /// <summary>Setting it turns the object to face that way (yaw and pitch).</summary>
        public Vector3 forward
        {
            get => TransformDirection(Vector3.forward);
            set
            {
                if (value.sqrMagnitude < 1e-10f) return;
                Vector3 d = value.normalized;
                eulerAngles = new Vector3(-Mathf.Asin(d.y) * Mathf.Rad2Deg, Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
            }
        }

        public void SetParent(Transform newParent)
        {
            Vector3 world = position, angles = eulerAngles;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            position = world;
            eulerAngles = angles;
        }

        public Transform GetChild(int index) { return children[index]; }
        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo = Space.Self) { localEulerAngles += new Vector3(xAngle, yAngle, zAngle); }
        public void Translate(Vector3 translation, Space relativeTo = Space.Self) { position += relativeTo == Space.World ? translation : TransformDirection(translation); }
        public Vector3 TransformDirection(Vector3 direction) { return Turn(eulerAngles, direction, false); }

        private static Vector3 Wrap(Vector3 angles) { return new Vector3(Mathf.Repeat(angles.x, 360f), Mathf.Repeat(angles.y, 360f), Mathf.Repeat(angles.z, 360f)); }

        /// <summary>Unity's order turns about z, then x, then y; back undoes it.</summary>
        private static Vector3 Turn(Vector3 angles, Vector3 v, bool back)
        {
            if (back) return Spin(Spin(Spin(v, -angles.y, 1), -angles.x, 0), -angles.z, 2);
            return Spin(Spin(Spin(v, angles.z, 2), angles.x, 0), angles.y, 1);
        }

        private static Vector3 Spin(Vector3 v, float degrees, int axis)
        {
            float c = Mathf.Cos(degrees * Mathf.Deg2Rad), s = Mathf.Sin(degrees * Mathf.Deg2Rad);
            if (axis == 0) return new Vector3(v.x, v.y * c - v.z * s, v.y * s + v.z * c);
            if (axis == 1) return new Vector3(v.x * c + v.z * s, v.y, -v.x * s + v.z * c);
            return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
    }

    public class Material : Object
    {
        public Vector2 mainTextureScale = new Vector2(1, 1);
        public Material(string name) { this.name = name; }
        public Material(Material source) { name = source.name; mainTextureScale = source.mainTextureScale; }
    }

    public class Renderer : Component
    {
        private Material own;
        public Material sharedMaterial;

        /// <summary>This renderer's own copy of its material, made on first use.</summary>
        public Material material
        {
            get
            {
                if (own == null || own != sharedMaterial) sharedMaterial = own = new Material(sharedMaterial);
                return own;
            }
        }
    }

    public class Light : Component
    {
        public float intensity = 1f;
    }

    public class AudioClip : Object
    {
        public float length { get; }
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioSource : Component
    {
        private double playingUntil;
        public AudioClip clip;
        public bool isPlaying => Time.now < playingUntil;

        public void Play()
        {
            playingUntil = Time.now + clip.length;
            Engine.Print("[sound] " + clip.name);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            playingUntil = System.Math.Max(playingUntil, Time.now + clip.length);
            Engine.Print("[sound] " + clip.name);
        }

        public void Stop() { playingUntil = 0; }
    }

    public class Camera : Component
    {
        public float fieldOfView = 60f;
        public static Camera main => Engine.objects.FirstOrDefault(o => o.live && o.tag == "MainCamera")?.GetComponent<Camera>();
    }

    public class Collider : Component
    {
        public Rigidbody attachedRigidbody => GetComponent<Rigidbody>();
    }

    public enum CollisionFlags { None, Below }

    /// <summary>Moves freely but never below the floor it started on.</summary>
    public class CharacterController : Collider
    {
        private float? floor;
        public float radius = 0.5f, height = 2f;
        public Vector3 velocity { get; private set; }
        public bool isGrounded => transform.position.y <= Floor + 1e-4f;
        private float Floor => floor ??= transform.position.y;

        public CollisionFlags Move(Vector3 motion)
        {
            Vector3 start = transform.position, end = start + motion;
            bool below = end.y < Floor;
            if (below) end.y = Floor;
            transform.position = end;
            velocity = Time.deltaTime > 0 ? (end - start) / Time.deltaTime : Vector3.zero;
            return below ? CollisionFlags.Below : CollisionFlags.None;
        }
    }

    public enum ForceMode { Force, Impulse }

    /// <summary>Mass 1, no gravity; the frame loop moves it by its velocity.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { velocity += mode == ForceMode.Impulse ? force : force * Time.fixedDeltaTime; }
        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force) { AddForce(force, mode); }
    }

    public enum QueryTriggerInteraction { Ignore }

    public struct RaycastHit
    {
        public Vector3 normal;
    }

    public class ControllerColliderHit
    {
        public Collider collider;
        public Vector3 point;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        /// <summary>The floor is flat and everywhere below, so a cast downward always meets it, facing up.</summary>
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            hitInfo = new RaycastHit();
            if (direction.y >= 0) return false;
            hitInfo.normal = Vector3.up;
            return true;
        }
    }
}

namespace UnityEngine.UI
{
    /// <summary>Each change of its text is printed as the caption.</summary>
    public class Text : Component
    {
        private string shown = "";
        public Color color = Color.white;

        public string text
        {
            get => shown;
            set
            {
                if (value == shown) return;
                shown = value;
                Engine.Print(value.Length == 0 ? "[caption cleared]" : "[caption] " + value);
            }
        }
    }
}
