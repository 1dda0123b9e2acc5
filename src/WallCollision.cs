/*
 * Remembers the last brick touched and destroys it on Jump.
 */
using UnityEngine;

public class WallCollision : MonoBehaviour
{
    private GameObject objToDestroy;
    private bool canDestroy;
    void OnCollisionEnter (Collision col){
          if(col.gameObject.tag == "brick" ){
            objToDestroy = col.gameObject;
          canDestroy = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // canDestroy is cleared after one destroy, so a new hit is needed.
        if(Input.GetButton("Jump") && canDestroy == true){
            Destroy(objToDestroy);
            canDestroy = false;
        }
    }
}
