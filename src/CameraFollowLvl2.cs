/*
 * Keeps the camera easing toward target plus offset and aimed at lookTarget.
 */
using UnityEngine;

public class CameraFollowLvl2 : MonoBehaviour
{
    public Transform target;
    public Vector3 offset;
    public float smoothSpeed = 0.125f;
    public Transform lookTarget;

    void LateUpdate()
    {
        Vector3 desiredPosition = target.position + offset;
        // With 0.125, each frame closes 12.5% of the remaining gap.
        Vector3 smoothedPosition = Vector3.Lerp(transform.position, desiredPosition, smoothSpeed);
        transform.position = smoothedPosition;
        transform.LookAt(lookTarget.position);
    }

}
