using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TriggerChecker : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        // The parent platform stays in place until a ball leaves the trigger.
        GetComponentInParent<Rigidbody>().useGravity = false;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "Ball")
        {
            FallDown();
        }
    }

    void FallDown()
    {
        GetComponentInParent<Rigidbody>().useGravity = true;
        // The platform falls for two seconds and is then destroyed; a second exit schedules
        // another destroy.
        Destroy(transform.parent.gameObject, 2f);
    }
}
