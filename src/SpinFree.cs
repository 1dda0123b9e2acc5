/*
 * Spins this object, or its parent, about the up axis at speed degrees per second, scaled by
 * direction and reversed when clockwise is off.
 */
using UnityEngine;

public class SpinFree : MonoBehaviour
{
	public float speed = 10.0f;
	
	[Tooltip("Spin: Yes or No")]
	public bool spin;

    [Tooltip("Spin the parent object instead of the object this script is attached to")]
    public bool spinParent;
	[HideInInspector]
	public bool clockwise = true;
	
	[HideInInspector]
	public float direction = 1;
	
	[HideInInspector]
	public float directionChangeSpeed = 2;
	
	
	
	// Update is called once per frame
	void Update ()
	{
		
		if (direction < 1)
		{
			// With directionChangeSpeed 2 this adds 1 per second, so direction ramps from 0 to 1
			// in one second and then stops growing.
			direction += (Time.deltaTime)/(directionChangeSpeed / 2);
		}
		
		
		
		if (spin)
		{
            if(clockwise)
            {
                // A parent is required when spinParent is set.
                if(spinParent) { this.transform.parent.transform.Rotate (Vector3.up, speed * direction * Time.deltaTime); }
                else {transform.Rotate (Vector3.up, speed * direction * Time.deltaTime);}
            }
            else
            {
                if (spinParent) { this.transform.parent.transform.Rotate(-Vector3.up, speed * direction * Time.deltaTime); }
                else { transform.Rotate(-Vector3.up, speed * direction * Time.deltaTime); }
            }
				
		}
		
	}
}
