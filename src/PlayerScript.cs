/*
 * Moves the player along world Z from the "Move" input through its CharacterController, and turns
 * it about Y from the horizontal "Look" input. Each is gated by CanMove and CanLook. CameraScript
 * reads Sens and CanLook, and TriggerZone clears CanMove to lock the player. SetNewParent and
 * LookAt let other code reattach and aim the player.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class PlayerScript : MonoBehaviour
{
    [Header("Player Settings")]
    [SerializeField, Range(0, 100)] float sens;
    [SerializeField, Range(0, 10)] float speed;

    CharacterController plrController;
    Transform plrTransform;

    InputAction moveAction;
    InputAction lookAction;

    Vector3 moveVector;
    float rotY;

    bool canMove = true;
    bool canLook = true;
    public float Sens { get { return sens; } }

    public bool CanMove { get { return canMove; } set { canMove = value; } }
    public bool CanLook { get { return canLook; } set { canLook = value; } }

    
    void Awake()
    {
        moveAction = InputSystem.actions.FindAction("Move");
        lookAction = InputSystem.actions.FindAction("Look");
        Cursor.lockState = CursorLockMode.Locked;

        plrController = GetComponent<CharacterController>();
        plrTransform = GetComponent<Transform>();
    }

    // Start is called before the first frame update
    void Start()
    {
        moveVector = Vector3.zero;
    }

    // Update is called once per frame
    void Update()
    {
        if (canMove && moveAction != null) Move();

    }

    private void LateUpdate()
    {
        if (canLook && lookAction != null) LookY();
    }

    void Move()
    {
        // "Move" is read as a single float, and CharacterController.Move takes a world-space
        // offset, so motion stays on world Z whatever the player's yaw. speed is in units per
        // second.
        float _z = moveAction.ReadValue<float>();
        moveVector = new Vector3(0, 0, _z);
        plrController.Move(moveVector * speed * Time.deltaTime);
    }

    void LookY()
    {
        float _y = lookAction.ReadValue<Vector2>().x * sens * Time.deltaTime;
        rotY += _y;
        rotY = Mathf.Clamp(rotY, -45, 45);
        // Yaw is kept within 45 degrees either side and written as a world rotation, so a parent's
        // rotation does not add to it.
        transform.rotation = Quaternion.Euler(0, rotY, 0);
    }

    public void SetNewParent(Transform parent)
    {
        transform.parent = parent;
        // Makes the player the first child of the new parent, then sets its position in world
        // space to a fixed point.
        transform.SetAsFirstSibling();
        transform.position = new Vector3(0, 9.95f, 49.67f);
    }

    public void LookAt(Transform targ)
    {
        transform.LookAt(targ);
    }
}
