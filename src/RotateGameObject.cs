using UnityEngine;

public class RotateGameObject : MonoBehaviour
{
    public float rot_speed_x;
    public float rot_speed_y;
    public float rot_speed_z;
    public bool local;
    
    void Start()
    {
        
    }
    /// <summary>
    /// Runs in FixedUpdate with fixedDeltaTime, so speeds are per second.
    /// </summary>
    void FixedUpdate()
    {
        // Local mode turns about its own up axis and uses only rot_speed_x.
        if(local)
            transform.RotateAroundLocal(Vector3.up, Mathf.Deg2Rad * Time.fixedDeltaTime * rot_speed_x);
        else
            transform.Rotate(Time.fixedDeltaTime * new Vector3(rot_speed_x,rot_speed_y,rot_speed_z));
    }
}
