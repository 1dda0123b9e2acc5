/*
 * Turns the object about its up axis at speed degrees per second.
 */
using UnityEngine;

public class Spin : MonoBehaviour
{
    public float speed = 20.0f;

    void Update()
    {
        transform.Rotate(Vector3.up, speed * Time.deltaTime);
    }
}
