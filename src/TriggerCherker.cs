using UnityEngine;

public class TriggerCherker : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// When the Ball leaves, the platform drops after 0.3 s; a WonGame one flags the win and drops
    /// at once, then again.
    /// </summary>
    void OnTriggerExit (Collider col){
        if(col.gameObject.tag == "Ball"){
            if(tag=="WonGame")
            {
                GameController.instance.gameWon = true;
                FallDown();
            }
            Invoke("FallDown",0.3f);
        }
    }
    void FallDown(){
        // Parent falls under gravity and is destroyed two seconds later.
        GetComponentInParent<Rigidbody>().useGravity = true;
        GetComponentInParent<Rigidbody>().isKinematic = false;
        GameObject parent = this.transform.parent.gameObject;
        Destroy(parent,2f);
    }
}
