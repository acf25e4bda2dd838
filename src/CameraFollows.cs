/*
 * Each physics step eases the camera toward the target's position plus offset. With no target
 * assigned, it logs a warning on every step instead.
 */
using UnityEngine;

public class CameraFollows : MonoBehaviour
{
    public Transform target;
    public Vector3 offset = new Vector3(0f, 2, -10f);
    public float smoothSpeed = 0.125f;

    void Start()
    {

    }

    void FixedUpdate()
    {
        if (target != null) // Ensure the target is assigned
        {
            Vector3 desiredPosition = target.position + offset;
            // Lerp with a fixed fraction covers 12.5% of the remaining gap per step, so an 8-unit
            // gap closes by 1 unit.
            transform.position = Vector3.Lerp(transform.position, desiredPosition, smoothSpeed);
        }
        else
        {
            Debug.LogWarning("SmoothCameraFollow script: Není p?i?azen žádný cíl!");
        }

    }



}
