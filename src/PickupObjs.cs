using UnityEngine;

public class PickupObjs : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnCollisionEnter (Collision coll){
        // Matches the other object's name exactly, not its tag.
        if(coll.gameObject.name == "bigvegas"){
            Debug.Log("Collision detected");
            Destroy(gameObject);
        }
    }
}
