using UnityEngine;

public class FoodController : MonoBehaviour
{
    public int RotateSpeed;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Degrees per frame, not per second, so the spin rate follows frame rate.
        transform.Rotate(0,RotateSpeed,0,Space.Self);
    }
}
