// Stand-in for UnityEngine's objects and components.
using System.Collections;
using System.Reflection;

namespace UnityEngine;

/// <summary>An engine object.</summary>
public class Object
{
    public string name;

    public static void Destroy(Object obj, float t = 0) => Engine.doomed.Add(((GameObject)obj, Time.time + t));
}

/// <summary>A scene object; its first component is its Transform.</summary>
public class GameObject : Object
{
    public string tag = "Untagged";
    public readonly List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public Transform transform => (Transform)components[0];

    public bool CompareTag(string tag) => this.tag == tag;

    /// <summary>Adds a component, fills fields as a scene load would, then wakes it.</summary>
    public T AddComponent<T>(params (string name, object value)[] fields) where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        foreach ((string name, object value) in fields)
            typeof(T).GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);
        Engine.Send(component, "Awake");
        Engine.Send(component, "OnEnable");
        return component;
    }
}

/// <summary>A part of a game object.</summary>
public class Component : Object
{
    public GameObject gameObject;

    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.components.OfType<T>().FirstOrDefault();

    public bool TryGetComponent<T>(out T component) => (component = GetComponent<T>()) != null;

    /// <summary>Looks here first, then up the parents.</summary>
    public T GetComponentInParent<T>()
    {
        T found = GetComponent<T>();
        return found != null || transform.parent == null ? found : transform.parent.GetComponentInParent<T>();
    }
}

/// <summary>A pose kept relative to the parent, so children follow it.</summary>
public class Transform : Component
{
    Transform up;
    readonly List<Transform> children = new();
    public Vector3 localPosition;
    public Quaternion localRotation = new Quaternion(0, 0, 0, 1);

    public Vector3 position
    {
        get { return up == null ? localPosition : up.position + up.rotation * localPosition; }
        set { localPosition = up == null ? value : Quaternion.Inverse(up.rotation) * (value - up.position); }
    }

    public Quaternion rotation
    {
        get { return up == null ? localRotation : up.rotation * localRotation; }
        set { localRotation = up == null ? value : Quaternion.Inverse(up.rotation) * value; }
    }

    public Transform parent { get { return up; } set { SetParent(value); } }

    public int childCount => children.Count;

    public Transform GetChild(int index) => children[index];

    /// <summary>Keeps the world pose.</summary>
    public void SetParent(Transform newParent)
    {
        (Vector3 pos, Quaternion rot) = (position, rotation);
        up?.children.Remove(this);
        up = newParent;
        up?.children.Add(this);
        (position, rotation) = (pos, rot);
    }

    public void SetAsFirstSibling()
    {
        up.children.Remove(this);
        up.children.Insert(0, this);
    }

    /// <summary>Turns toward the target, without roll.</summary>
    public void LookAt(Transform target)
    {
        Vector3 d = target.position - position;
        float pitch = -MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z));
        rotation = Quaternion.Euler(pitch * 180 / MathF.PI, MathF.Atan2(d.x, d.z) * 180 / MathF.PI, 0);
    }
}

/// <summary>A script.</summary>
public class MonoBehaviour : Component
{
    public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
}

/// <summary>A body of mass 1 that the physics step moves.</summary>
public class Rigidbody : Component
{
    public Vector3 linearVelocity;
    public float linearDamping;

    public void AddForce(Vector3 impulse, ForceMode mode) => linearVelocity += impulse;

    internal void Step(float dt)
    {
        linearVelocity = linearVelocity * (1 / (1 + dt * linearDamping));
        transform.position += linearVelocity * dt;
    }
}

/// <summary>A unit box around its object.</summary>
public class Collider : Component
{
    public bool isTrigger;
}

/// <summary>A collider its script moves.</summary>
public class CharacterController : Collider
{
    public void Move(Vector3 motion) => transform.position += motion;
}

/// <summary>A sound source; nothing is heard.</summary>
public class AudioSource : Component
{
    public bool isPlaying;

    public void Play() => isPlaying = true;
}
