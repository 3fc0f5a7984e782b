// A plain stand-in for the Unity 4 engine, not Unity itself: game objects, components and assets
// with only the members that the game's scripts call. There is no renderer, physics or sound: a
// raycast hits a collider's box on the screen, one unit to a pixel, positions are parent offsets
// only, and rotations are kept as Euler angles.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        /// <summary>Takes the object out of the scene at once.</summary>
        public static void Destroy(Object obj)
        {
            // This takes effect at once, unlike Unity, which destroys the object only after the
            // current frame's update loop.
            Engine.Destroy(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject gameObject = target as GameObject ?? ((Component)target).gameObject;
            gameObject.persistent = true;
        }

        /// <summary>As in Unity, a destroyed object equals null.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aGone = ReferenceEquals(a, null) || a.destroyed;
            bool bGone = ReferenceEquals(b, null) || b.destroyed;
            return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return base.Equals(other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool persistent;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get; private set; }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public Animation animation
        {
            get { return GetComponent<Animation>(); }
        }

        /// <summary>Finds active objects only.</summary>
        public static GameObject Find(string name)
        {
            // The name is compared whole, unlike Unity, which reads a name containing '/' as a
            // path.
            return Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
        }

        public void SetActive(bool value)
        {
            // Only the flag changes here; unlike Unity, OnEnable and OnDisable are never called.
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Unlike Unity, no Awake or OnEnable runs here; Start first runs on the next
            // Engine.Frame.
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public Component GetComponent(string type)
        {
            return components.FirstOrDefault(c => c.GetType().Name == type);
        }

        public T[] GetComponents<T>() where T : Component
        {
            return components.OfType<T>().ToArray();
        }

        /// <summary>Calls the method on each of the object's scripts, private ones too.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (Component component in components.ToArray())
            {
                received |= Engine.Call(component, methodName, value);
            }
            if (!received)
            {
                Debug.Log("SendMessage " + methodName + " has no receiver!");
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public Rigidbody rigidbody
        {
            get { return GetComponent<Rigidbody>(); }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        internal bool alive
        {
            get { return !destroyed && gameObject.activeInHierarchy; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public Component GetComponent(string type)
        {
            return gameObject.GetComponent(type);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>Runs to the first yield now; the frame resumes it when its wait has run out.</summary>
        public void StartCoroutine(System.Collections.IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion localRotation;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        public Vector3 position
        {
            // Only parent offsets are added. Unity would also apply the parent's rotation and
            // scale.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Quaternion rotation
        {
            // This is the local rotation, unlike Unity, where rotation is in world space.
            get { return localRotation; }
            set { localRotation = value; }
        }

        public Vector3 eulerAngles
        {
            get { return localRotation.eulerAngles; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            Vector3 euler = localRotation.eulerAngles;
            localRotation = Quaternion.Euler(euler.x + xAngle, euler.y + yAngle, euler.z + zAngle);
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public override string ToString()
        {
            return FormattableString.Invariant($"({x:0.##}, {y:0.##})");
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }

        public override string ToString()
        {
            return FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})");
        }
    }

    /// <summary>Kept as Euler angles, each in [0, 360).</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles { get; private set; }

        public static Quaternion Euler(float x, float y, float z)
        {
            // Unlike Unity's x, y, z, w form, the angles are stored wrapped, so -90 becomes 270
            // and 370 becomes 10.
            Func<float, float> wrap = a => (a % 360 + 360) % 360;
            return new Quaternion { eulerAngles = new Vector3(wrap(x), wrap(y), wrap(z)) };
        }
    }

    public struct Ray
    {
        public Vector3 origin;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        /// <summary>
        /// Hits the first active object with a Collider whose box, its position plus or minus half
        /// its localScale in x and y, holds the ray's screen point.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            foreach (GameObject obj in Engine.objects)
            {
                Collider collider = obj.GetComponent<Collider>();
                Vector3 at = obj.transform.position, size = obj.transform.localScale;
                if (collider != null && obj.activeInHierarchy && Math.Abs(ray.origin.x - at.x) <= size.x / 2 && Math.Abs(ray.origin.y - at.y) <= size.y / 2)
                {
                    hitInfo = new RaycastHit { collider = collider };
                    return true;
                }
            }
            hitInfo = new RaycastHit();
            return false;
        }
    }

    public class Camera : Component
    {
        public static Camera[] allCameras
        {
            get { return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Camera>()).ToArray(); }
        }

        /// <summary>The screen point itself: one unit to a pixel.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray { origin = position };
        }
    }

    public class Collider : Component
    {
    }

    public class WheelCollider : Component
    {
        /// <summary>
        /// rpm just keeps whatever is written to it, unlike Unity, where physics computes it and it
        /// is read-only.
        /// </summary>
        public float steerAngle, motorTorque, brakeTorque, rpm;
    }

    public struct WheelHit
    {
    }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public Vector3 centerOfMass;
    }

    public class Animation : Component
    {
        /// <summary>The clip that Play started last.</summary>
        public string playing;

        public bool Play(string animation)
        {
            playing = animation;
            // This always returns true, unlike Unity, which returns false for a clip the Animation
            // doesn't have.
            return true;
        }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        /// <summary>
        /// playOnAwake is kept but never starts playback, unlike in Unity.
        /// </summary>
        public bool playOnAwake = true, loop;
        public float volume = 1, pitch = 1;
        double? playAt;

        public bool isPlaying
        {
            // This stays true from the delay's end until Stop, whatever the clip's length, unlike
            // Unity, where a non-looping clip stops at its end.
            get { return playAt.HasValue && Time.now >= playAt.Value - 1e-6; }
        }

        public void PlayDelayed(float delay)
        {
            playAt = Time.now + delay;
        }

        public void Stop()
        {
            playAt = null;
        }
    }

    public class Renderer : Component
    {
        /// <summary>
        /// One fixed Material is kept here, unlike Unity, where reading material makes a
        /// per-renderer copy.
        /// </summary>
        public Material material { get; } = new Material();
    }

    public class Material : Object
    {
        public Texture mainTexture;

        public override string ToString()
        {
            return "Material of " + mainTexture;
        }
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class AudioClip : Object
    {
    }
}
