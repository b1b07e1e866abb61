// Stand-in for the Unity engine's objects and components (UnityEngine, UnityEngine.UI, UnityEngine.Events):
// only what the scripts and the example call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of every engine object.
    /// </summary>
    public class Object
    {
        public string name;

        /// <summary>
        /// Destroys a game object once t seconds have passed.
        /// </summary>
        public static void Destroy(Object obj, float t = 0) => Engine.Destroy((GameObject)obj, t);
    }

    /// <summary>
    /// A scene object: a name, a tag and its components, the first of them its Transform.
    /// </summary>
    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];

        public bool CompareTag(string tag) => this.tag == tag;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Adds a component, fills its fields by name as a scene load would, then wakes it (Awake, OnEnable).
        /// </summary>
        public T AddComponent<T>(params (string name, object value)[] fields) where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            foreach ((string name, object value) in fields)
            {
                FieldInfo field = null;
                for (Type t = typeof(T); field == null; t = t.BaseType)
                    field = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                field.SetValue(component, value);
            }
            Engine.Send(component, "Awake");
            Engine.Send(component, "OnEnable");
            return component;
        }
    }

    /// <summary>
    /// A part of a game object.
    /// </summary>
    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public bool TryGetComponent<T>(out T component) => (component = GetComponent<T>()) != null;

        /// <summary>
        /// Looks on this object first, then up its parents.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.GetComponent<T>();
                if (found != null) return found;
            }
            return default;
        }
    }

    /// <summary>
    /// Pose in a hierarchy: position and rotation are world values, kept as local ones under the parent,
    /// so that children follow it.
    /// </summary>
    public class Transform : Component
    {
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
            set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// Moves under a new parent, keeping the world pose.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            position = pos;
            rotation = rot;
        }

        public void SetAsFirstSibling()
        {
            parentTransform.children.Remove(this);
            parentTransform.children.Insert(0, this);
        }

        /// <summary>
        /// Turns so that forward points at the target, without roll.
        /// </summary>
        public void LookAt(Transform target)
        {
            Vector3 d = target.position - position;
            float pitch = -MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z));
            rotation = Quaternion.Euler(pitch * 180 / MathF.PI, MathF.Atan2(d.x, d.z) * 180 / MathF.PI, 0);
        }
    }

    /// <summary>
    /// A scripted component: the engine sends it its messages by name.
    /// </summary>
    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    /// <summary>
    /// A body of mass 1 that the physics step moves by its velocity, slowed by linear damping.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 linearVelocity;
        public float linearDamping;

        public void AddForce(Vector3 force, ForceMode mode) => linearVelocity += force;

        internal void Step(float dt)
        {
            linearVelocity = linearVelocity * (1 / (1 + dt * linearDamping));
            transform.position += linearVelocity * dt;
        }
    }

    /// <summary>
    /// A unit box around its object's position; a trigger reports what comes inside it.
    /// </summary>
    public class Collider : Component
    {
        public bool isTrigger;
    }

    /// <summary>
    /// A collider moved by the script that owns it.
    /// </summary>
    public class CharacterController : Collider
    {
        public void Move(Vector3 motion) => transform.position += motion;
    }

    /// <summary>
    /// A sound source; there is no sound here, only the record that it played.
    /// </summary>
    public class AudioSource : Component
    {
        public bool isPlaying;

        public void Play() => isPlaying = true;
    }
}

namespace UnityEngine.UI
{
    /// <summary>
    /// A screen image; only its colour.
    /// </summary>
    public class Image : Component
    {
        public Color color;
    }
}

namespace UnityEngine.Events
{
    /// <summary>
    /// A list of calls set up by the scene.
    /// </summary>
    public class UnityEvent
    {
        event Action calls;

        public void AddListener(Action call) => calls += call;

        public void Invoke() => calls?.Invoke();
    }
}
