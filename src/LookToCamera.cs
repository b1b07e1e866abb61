/*
 * Turns this object every frame to face the plr Transform.
 */
using UnityEngine;

public class LookToCamera : MonoBehaviour
{
    [SerializeField] Transform plr;

    void Update()
    {
        transform.LookAt(plr);
    }
}
