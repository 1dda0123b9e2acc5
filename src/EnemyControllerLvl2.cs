/*
 * Chases the player with a NavMeshAgent once the player is within lookRadius, switching Animator
 * bools between walking and attacking, and reloads the current level when the player touches its
 * trigger.
 */
using UnityEngine;
using UnityEngine.AI;

public class EnemyControllerLvl2 : MonoBehaviour
{
    Transform target;
    NavMeshAgent agent;
    public float lookRadius = 10f;
    public GameObject deadText;

    Animator Anim;

    // Start is called before the first frame update
    void Start()
    {
        Anim = gameObject.GetComponentInChildren<Animator>();
        // Needs PlayerManagerLvl2's Awake to have set instance before this Start runs.
        target = PlayerManagerLvl2.instance.player.transform;
        agent = GetComponent<NavMeshAgent>();

        Anim.SetBool("isAttacking", true);
    }

    // Update is called once per frame
    void Update()
    {
        float distance = Vector3.Distance(target.position, transform.position);
        if(distance <= lookRadius)
        {
            agent.SetDestination(target.position);
            Anim.SetBool("isWalking", true);
            Anim.SetBool("isAttacking", false);

            // Attacks only within the agent's stopping distance; otherwise the walking state set
            // above stays.
            if (distance <= agent.stoppingDistance)
            {
                Anim.SetBool("isAttacking", true);

                FaceTarget();
            }

        }
        else
        {
            Anim.SetBool("isWalking", false);
            Anim.SetBool("isAttacking", false);

        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            deadText.GetComponent<UnityEngine.UI.Text>().text = "! ! ! DEAD ! ! !";
            Application.LoadLevel(Application.loadedLevel);
        }
    }

    void FaceTarget()
    {
        Vector3 direction = (target.position - transform.position).normalized;
        // Zeroing y keeps the turn to yaw only, so the enemy never tilts up or down toward the
        // player.
        Quaternion lookRotation = Quaternion.LookRotation(new Vector3 (direction.x, 0, direction.z));
        // The Slerp factor is deltaTime*5, so at 60 fps it covers about 0.083 of the remaining
        // angle each frame.
        transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, Time.deltaTime * 5f);
    }
}
