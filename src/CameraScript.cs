/*
 * Pitches the camera from the vertical "Look" input and keeps its local X angle between 10 and 30
 * degrees. Turning left and right is done by PlayerScript.
 */
using UnityEngine;
using UnityEngine.InputSystem;
public class CameraScript : MonoBehaviour
{
    Transform plrTransform;
    PlayerScript plr;
    InputAction lookAction;

    float sens;
    float rotX;


    void Awake()
    {
        lookAction = InputSystem.actions.FindAction("Look");

        plrTransform = GetComponentInParent<Transform>();
        plr = GetComponentInParent<PlayerScript>();
    }

    void Start()
    {
        // Sensitivity is read only once, so later changes to Sens do not reach the camera.
        sens = plr.Sens;
    }

    void LateUpdate()
    {
        if (plr.CanLook) LookX();
    }

    void LookX()
    {
        float _x = lookAction.ReadValue<Vector2>().y * sens * Time.deltaTime;
        rotX -= _x;
        rotX = Mathf.Clamp(rotX, 10, 30);
        transform.localRotation = Quaternion.Euler(rotX, 0, 0);
    }

    
}
