/*
 * Builds the example's scene in code and drives it from text lines. It gives each component the
 * fields and positions a scene load would. Input lines set or press project-wide actions, and wait
 * lines run the engine's frames and return a one-line state. The constructor resets the engine
 * first and then adds components in an order that matters, because each AddComponent wakes its
 * component at once with the fields passed beside it. Three trigger zones wire UnityEvents to the
 * player, boat, seats, rabbits and fade, and all three share one DialogueRunner and one
 * FadeController.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using Yarn.Unity;

/// <summary>
/// The engine's part: builds the scene, feeds the player's input and runs the frames.
/// </summary>
public class Scene
{
    public PlayerScript player;
    public BoatScript boat;
    public SeatsScript seats;
    public FadeController fade;
    public Rabbit[] rabbits;
    public TriggerZone[] zones;

    public Scene()
    {
        // Clears the objects, clock and input actions left by an earlier Scene, so every new Scene
        // starts at time zero.
        Engine.Reset();
        GameObject screen = new GameObject("Screen"), dialogue = new GameObject("Dialogue");
        fade = screen.AddComponent<FadeController>(("image", screen.AddComponent<Image>()));
        dialogue.AddComponent<YarnVariables>();
        DialogueRunner runner = dialogue.AddComponent<DialogueRunner>();

        GameObject p = Make("Player", null, 0, 9.95f, 40);
        p.AddComponent<CharacterController>();
        player = p.AddComponent<PlayerScript>(("sens", 10f), ("speed", 5f));
        // The camera is the player's first child, at eye height 0.7; State and the tests read its
        // pitch through GetChild(0).
        Make("Camera", p.transform, 0, 0.7f, 0).AddComponent<CameraScript>();

        GameObject b = new GameObject("Boat");
        b.AddComponent<Rigidbody>();
        b.AddComponent<AudioSource>();
        b.AddComponent<Collider>();
        boat = b.AddComponent<BoatScript>();
        GameObject s = Make("Seats", b.transform, 0, 0, 0);
        // Slots sit at local x -1, 0 and 1, half a unit up and one ahead. They are made before
        // SeatsScript is added, so they already exist when it wakes.
        for (int i = 0; i < 3; i++) Make("Slot" + i, s.transform, i - 1, 0.5f, 1);
        seats = s.AddComponent<SeatsScript>();
        // Each rabbit gets LookToCamera aimed at the player, then a Rabbit on the same object;
        // rabbits[0] is the one the Water zone seats.
        rabbits = new[] { Make("Rabbit1", null, 1, 9.5f, 62), Make("Rabbit2", null, 2, 9.95f, 42) }
            .Select(r => r.AddComponent<LookToCamera>(("plr", p.transform)).gameObject.AddComponent<Rabbit>()).ToArray();

        zones = new[]
        {
            Zone("BoatTrigger", "Untagged", 9.95f, 44, ("TriggerEnter", Event(() =>
            {
                boat.SetPos();
                player.SetNewParent(boat.transform);
                boat.CanMove = true;
            }))),
            Zone("Water", "Dialogue", 8.5f, 60, ("nodeName", "Water"), ("DialogueEnter", Event(() =>
            {
                seats.Seat(rabbits[0].transform);
                player.CanLook = false;
                player.LookAt(rabbits[0].transform);
            })), ("TriggerEnter", Event(() => boat.CanMove = player.CanLook = true))),
            Zone("Last", "Last", 8.5f, 75, ("nodeName", "Last"), ("DialogueEnter", Event(() => fade.GoOnlyFade(1))),
                ("LastEnter", Event(() =>
                {
                    Array.ForEach(rabbits, r => r.StartJumping(2));
                    boat.GoTon = true;
                })))
        };

        // Every zone is a unit trigger box at x 0 that receives its own fields first, then the
        // shared runner and fade.
        TriggerZone Zone(string name, string tag, float y, float z, params (string, object)[] fields)
        {
            GameObject zone = Make(name, null, 0, y, z);
            zone.tag = tag;
            zone.AddComponent<Collider>(("isTrigger", true));
            return zone.AddComponent<TriggerZone>([.. fields, ("dialogueRunner", runner), ("fadeController", fade)]);
        }
    }

    static GameObject Make(string name, Transform parent, float x, float y, float z)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static UnityEvent Event(Action call)
    {
        UnityEvent e = new UnityEvent();
        e.AddListener(call);
        return e;
    }

    /// <summary>
    /// "Move 1" or "Look 100 -50" holds a value, "Boat" presses, "wait N" runs N seconds and gives the state.
    /// </summary>
    public string Play(string line)
    {
        // Words after the first are parsed as floats: "Look 100 -50" gives [100, -50] and "wait 2"
        // gives [2].
        float[] v = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Skip(1).Select(float.Parse).ToArray();
        if (line.StartsWith("wait"))
        {
            Engine.Run(v[0]);
            return State();
        }
        // An unknown action name gives null, so the line does nothing. A held value stays until
        // another line for that action replaces it, so "Move 1" keeps moving through later waits.
        InputAction action = InputSystem.actions.FindAction(line.Split(' ')[0]);
        if (v.Length == 0) action?.Press();
        else action?.Hold(v.Length == 1 ? v[0] : new Vector2(v[0], v[1]));
        return null;
    }

    /// <summary>
    /// Zones are listed only while their objects are still in the engine, so destroyed zones drop
    /// out.
    /// </summary>
    string State() => $"t={Time.time:F2} player={player.transform.position} yaw={Yaw(player.transform):F1}"
        + $" cam={Pitch(player.transform.GetChild(0)):F1} boat={boat.transform.position} pitch={Pitch(boat.transform):F1}"
        + $" speed={boat.GetComponent<Rigidbody>().linearVelocity.z:F2} fade={fade.GetComponent<Image>().color.a:F2}"
        + string.Concat(rabbits.Select(r => $" {r.gameObject.name}={r.transform.position} on {r.transform.parent?.gameObject.name ?? "-"}"))
        + " zones=" + string.Join(",", zones.Where(z => Engine.objects.Contains(z.gameObject)).Select(z => z.gameObject.name));

    static Vector3 Forward(Transform t) => t.rotation * Vector3.forward;

    /// <summary>
    /// Degrees about the vertical, measured from +z toward +x: facing (1, 0, 1) gives 45 and facing
    /// -x gives -90.
    /// </summary>
    public static float Yaw(Transform t) => MathF.Atan2(Forward(t).x, Forward(t).z) * 180 / MathF.PI;

    /// <summary>
    /// Positive when looking down, because forward.y is negated: forward (0, -0.5, 0.87) gives 30.
    /// </summary>
    public static float Pitch(Transform t) => MathF.Asin(-Forward(t).y) * 180 / MathF.PI;

    static void Main()
    {
        Scene scene = new Scene();
        for (string line; (line = Console.ReadLine()) != null;)
        {
            string state = scene.Play(line);
            if (state != null) Console.WriteLine(state);
        }
    }
}
