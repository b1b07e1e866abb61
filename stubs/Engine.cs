// Stand-in for the Unity engine's player loop: the frames, the physics and trigger step, coroutines and
// delayed destruction, for every live object.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs the frames: Start before an object's first frame, then the physics step (FixedUpdate, bodies,
    /// OnTriggerEnter), Update, coroutines, LateUpdate, and destruction when a Destroy delay is up.
    /// </summary>
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float wake)> coroutines = new List<(MonoBehaviour, IEnumerator, float)>();
        static readonly List<(GameObject target, float due)> doomed = new List<(GameObject, float)>();
        static readonly HashSet<(Collider, Collider)> inside = new HashSet<(Collider, Collider)>();
        static int frame;

        /// <summary>
        /// Destroys every object at once and starts the clock again, as loading a new scene does.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList()) Kill(go);
            doomed.Clear();
            inside.Clear();
            frame = 0;
            Time.time = 0;
            InputSystem.InputSystem.actions = InputSystem.InputActionAsset.Load();
        }

        /// <summary>
        /// Runs the frames of the given seconds.
        /// </summary>
        public static void Run(float seconds)
        {
            for (int n = (int)MathF.Round(seconds / Time.deltaTime); n > 0; n--) Frame();
        }

        static void Frame()
        {
            foreach (MonoBehaviour b in All<MonoBehaviour>().Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (MonoBehaviour b in All<MonoBehaviour>()) Send(b, "FixedUpdate");
            foreach (Rigidbody body in All<Rigidbody>()) body.Step(Time.deltaTime);
            Triggers();
            foreach (MonoBehaviour b in All<MonoBehaviour>()) Send(b, "Update");
            foreach (var c in coroutines.Where(c => c.wake <= Time.time).ToList())
            {
                coroutines.Remove(c);
                Resume(c.owner, c.routine);
            }
            foreach (MonoBehaviour b in All<MonoBehaviour>()) Send(b, "LateUpdate");
            foreach (var d in doomed.Where(d => d.due <= Time.time).ToList()) Kill(d.target);
            Time.time = ++frame * Time.deltaTime;
        }

        /// <summary>
        /// Sends OnTriggerEnter to a trigger's object once when a collider comes inside its box.
        /// </summary>
        static void Triggers()
        {
            List<Collider> colliders = All<Collider>();
            foreach (Collider trigger in colliders.Where(c => c.isTrigger))
                foreach (Collider other in colliders.Where(c => !c.isTrigger))
                {
                    Vector3 d = trigger.transform.position - other.transform.position;
                    if (MathF.Abs(d.x) >= 1 || MathF.Abs(d.y) >= 1 || MathF.Abs(d.z) >= 1) inside.Remove((trigger, other));
                    else if (inside.Add((trigger, other)))
                        foreach (Component c in trigger.gameObject.components.ToList()) Send(c, "OnTriggerEnter", other);
                }
        }

        static List<T> All<T>() => objects.SelectMany(o => o.components).OfType<T>().ToList();

        /// <summary>
        /// Calls a message on the nearest of the component's classes that declares it, private or not.
        /// </summary>
        internal static void Send(Component c, string message, params object[] args)
        {
            for (Type t = c.GetType(); t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (m == null) continue;
                m.Invoke(c, args);
                return;
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine) => Resume(owner, routine);

        /// <summary>
        /// Runs a coroutine to its next yield: null waits one frame, WaitForSeconds its seconds.
        /// </summary>
        static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                coroutines.Add((owner, routine, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : Time.deltaTime / 2)));
        }

        internal static void Destroy(GameObject target, float delay) => doomed.Add((target, Time.time + delay));

        static void Kill(GameObject go)
        {
            if (!objects.Remove(go)) return;
            foreach (Component c in go.components) Send(c, "OnDisable");
            coroutines.RemoveAll(c => c.owner.gameObject == go);
        }
    }
}
