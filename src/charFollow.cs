/*
 * Keeps the camera at the offset from CharTransform measured at Start, easing toward it each
 * LateUpdate and optionally aiming at the character.
 */
using UnityEngine;

public class charFollow : MonoBehaviour
{
    public Transform CharTransform;
    private Vector3 _cameraOffset;

    [Range(0.01f, 1.0f)]
    public float SmoothFactor = 0.5f;

    public bool LookAtChar = false;
    // Use this for initialization
    void Start()
    {
        _cameraOffset = transform.position - CharTransform.position;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        Vector3 newPos = CharTransform.position + _cameraOffset;
        // SmoothFactor 1 snaps to the target; 0.5 covers half the remaining gap.
        transform.position = Vector3.Slerp(transform.position, newPos, SmoothFactor);

        if (LookAtChar)
            transform.LookAt(CharTransform);
    }
}
