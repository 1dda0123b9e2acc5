using UnityEngine;

public class Particle_System_Drop : MonoBehaviour
{

    public GameObject Drop;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnCollisionEnter(Collision col)
    {
        // Spawns on every collision with anything, at this object's position using the prefab's
        // own rotation.
        GameObject.Instantiate(Drop, transform.position, Drop.transform.rotation);
    }
}
