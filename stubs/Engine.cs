// Stand-in for the Unity engine's player loop.
using System.Collections;
using System.Reflection;

namespace UnityEngine;

/// <summary>Runs the frames of every live object.</summary>
public static class Engine
{
    public static readonly List<GameObject> objects = new();
    static readonly List<(MonoBehaviour owner, IEnumerator routine, float wake)> coroutines = new();
    internal static readonly List<(GameObject target, float due)> doomed = new();
    static readonly HashSet<(Collider, Collider)> inside = new();
    static readonly HashSet<MonoBehaviour> started = new();
    static int frame;

    /// <summary>Clears the scene, the clock and the input.</summary>
    public static void Reset()
    {
        objects.ToList().ForEach(Kill);
        doomed.Clear();
        inside.Clear();
        Time.time = frame = 0;
        InputSystem.InputSystem.actions = InputSystem.InputActionAsset.Load();
    }

    public static void Run(float seconds)
    {
        for (int n = (int)MathF.Round(seconds / Time.deltaTime); n > 0; n--) Frame();
    }

    static void Frame()
    {
        foreach (MonoBehaviour b in All<MonoBehaviour>()) if (started.Add(b)) Send(b, "Start");
        Each("FixedUpdate");
        All<Rigidbody>().ForEach(body => body.Step(Time.deltaTime));
        List<Collider> colliders = All<Collider>();
        foreach (Collider trigger in colliders.Where(c => c.isTrigger))
            foreach (Collider other in colliders.Where(c => !c.isTrigger))
            {
                Vector3 d = trigger.transform.position - other.transform.position;
                // Only the trigger's own components get OnTriggerEnter, from a unit-box test with
                // no exit message; Unity also tells the other collider's object.
                if (new[] { d.x, d.y, d.z }.Any(a => MathF.Abs(a) >= 1)) inside.Remove((trigger, other));
                else if (inside.Add((trigger, other))) trigger.gameObject.components.ToList().ForEach(c => Send(c, "OnTriggerEnter", other));
            }
        Each("Update");
        foreach (var c in coroutines.Where(c => c.wake <= Time.time).ToList())
        {
            coroutines.Remove(c);
            Resume(c.owner, c.routine);
        }
        Each("LateUpdate");
        doomed.Where(d => d.due <= Time.time).Select(d => d.target).ToList().ForEach(Kill);
        Time.time = ++frame * Time.deltaTime;
    }

    static List<T> All<T>() => objects.SelectMany(o => o.components).OfType<T>().ToList();

    static void Each(string message) => All<MonoBehaviour>().ForEach(b => Send(b, message));

    /// <summary>Calls the message on the nearest class that declares it.</summary>
    internal static void Send(Component c, string message, params object[] args)
    {
        for (Type t = c.GetType(); t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
            if (t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly) is MethodInfo m)
            {
                m.Invoke(c, args);
                return;
            }
    }

    /// <summary>Runs a coroutine to its next yield.</summary>
    internal static void Resume(MonoBehaviour owner, IEnumerator routine)
    {
        if (routine.MoveNext())
            coroutines.Add((owner, routine, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : Time.deltaTime / 2)));
    }

    static void Kill(GameObject go)
    {
        if (!objects.Remove(go)) return;
        // Destroying sends only OnDisable and leaves children alive, unlike Unity, which also
        // sends OnDestroy and destroys the children.
        go.components.ForEach(c => Send(c, "OnDisable"));
        coroutines.RemoveAll(c => c.owner.gameObject == go);
    }
}
