/*
 * Camera follow: each LateUpdate moves part of the way toward the player plus an offset, then aims
 * slightly above the player.
 */
using UnityEngine;

public class movcamara : MonoBehaviour
{
    public Transform player; 
    public Vector3 offset;
    public float smoothSpeed = 0.125f; 
    public float lookAtHeightOffset = 1.5f; 

    void LateUpdate()
    {
        // Forces z to -4 every frame, overriding the inspector value.
        offset.z = -4;
        Vector3 desiredPosition = player.position + offset;
        // Covers 12.5% of the remaining gap per frame.
        Vector3 smoothedPosition = Vector3.Lerp(transform.position, desiredPosition, smoothSpeed);
        transform.position = smoothedPosition;
        Vector3 lookTarget = player.position + Vector3.up * lookAtHeightOffset; // Mirar un poco más alto que el jugador
        transform.LookAt(lookTarget);
    }
}
