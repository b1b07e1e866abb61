/*
 * Moves a boat that subclasses PlayerScript. Each performed "Boat" input pushes its Rigidbody
 * forward and plays its sound, but only while CanMove is true. Start sets a fixed starting pose,
 * SetPos snaps it to a second fixed pose, and setting GoTon makes Update lower its X angle to -20
 * degrees.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using Yarn.Unity;

public class BoatScript : PlayerScript
{
    InputAction boatAction;

    Rigidbody rb;
    AudioSource audio;
    Vector3 startPos, pos;
    Quaternion startRot, curRot, rot, st, en;

    float x;

    bool goTon;
    public bool GoTon { get { return goTon; } set { goTon = value; } }

    void Awake()
    {
        audio = GetComponent<AudioSource>();

        // Starts locked, so Boat ignores input until other code sets CanMove.
        CanMove = false; 
        rb = GetComponent<Rigidbody>();
        boatAction = InputSystem.actions.FindAction("Boat");
    }

    void OnEnable()
    {
        boatAction.performed += Boat;
        boatAction.Enable();
    }

    void OnDisable()
    {
        boatAction.performed -= Boat;
        boatAction.Disable();
    }



    // Start is called before the first frame update
    void Start()
    {
        startPos = new Vector3(-2.092011f, 8.934502f, 49.02f);

        startRot = Quaternion.Euler(-4.14f, 128.904f, -3.335f);

        transform.position = startPos;
        curRot = startRot;
        transform.rotation = curRot;

        pos = new Vector3(0, 8.993f, 51.85f);
        rot = Quaternion.Euler(Vector3.zero);
        en = Quaternion.Euler(new Vector3(-20, rot.y, rot.z));
    }

    // Update is called once per frame
    void Update()
    {
        if (goTon) Ton();
    }

    private void FixedUpdate()
    {
        // This damping is re-applied every physics step while CanMove is true, so StopBoat's
        // damping of 100 only holds while CanMove is false.
        if (CanMove)
        {
            rb.linearDamping = 0.2f;
        }


    }

    public void SetPos()
    {
        transform.position = pos;

        curRot = rot;
        st = curRot;
        transform.rotation = curRot;
    }

    public void Boat(InputAction.CallbackContext ctx)
    {
        if (ctx.performed && CanMove)
        {
            rb.AddForce(Vector3.forward * 10, ForceMode.Impulse);
            audio.Play();
        }
    }

    [YarnCommand("stopBoat")]
    public void StopBoat()
    {
        rb.linearDamping = 100;
    }

    void Ton()
    {
        // x falls 0.5 degrees per second, so from its default of 0 it reaches -20 after 40
        // seconds.
        x -= Time.deltaTime / 2;
        x = Mathf.Clamp(x, -20, x);
        Quaternion newQ = Quaternion.Euler(new Vector3(x, rot.y, rot.z));
        transform.rotation = newQ;

        // The clamp lands x exactly on -20, so this test is met and GoTon turns off, which ends
        // the calls from Update.
        if (x == -20)
        {
            goTon = !goTon;
        }
    }
}
