/*
 * Turns the gem RotateSpeed degrees per frame, not per second, and hides TheGem when any collider
 * enters its trigger.
 */
using UnityEngine;

public class GemRotateLvl2 : MonoBehaviour
{
    public int RotateSpeed;
    public GameObject TheGem;

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(0, RotateSpeed, 0, Space.Self);
    }

    void OnTriggerEnter(Collider other)
    {
        TheGem.SetActive(false);
    }
}
