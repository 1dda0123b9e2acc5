/*
 * Drives the player: the first click starts the run and the game, later clicks swap between x and
 * z motion and shrink the player, Space jumps, and a downward raycast ends the game when no ground
 * is found. Food pickups grow the player and add score, and the WonGame pickup stops it and
 * reports a win. On any end it forces a fast fall and stops CameraFollow.
 */
using UnityEngine;

public class MyPlayerController : MonoBehaviour
{
    public GameObject particle;
    public GameObject burgerParticle;
    public GameObject scoreBonus;


    private Rigidbody rb;

    [SerializeField]
    private float speed;

    [SerializeField]
    private float jumpForce;

    private Animator anim;

    public AudioSource eatSound;

    private bool started;
    private bool gameOver;

    // Use this for initialization
    void Awake()
    {
        anim = GetComponent<Animator>();
        rb = GetComponent<Rigidbody>();

    }

    void Start()
    {
        started = false;
        gameOver = false;
        scoreBonus.SetActive(false);

    }

    // Update is called once per frame
    void Update()
    {
        // ScoreManager's own flag also ends the run, for example once the score passes 1000.
        if (ScoreManager.instance.gameOver)
        {
            gameOver = true;
            rb.velocity = new Vector3(0, -25, 0);
            Camera.main.GetComponent<CameraFollow>().gameOver = true;

        }
        // The click checks below run in this same frame, so the start click also calls
        // SwitchDirection and MakeHimSlimmer.
        if (!started && Input.GetMouseButtonDown(0))
        {
            rb.velocity = new Vector3(speed, 0, 0);
            started = true;
            GameController.instance.StartGame();
            anim.SetTrigger("startGame");

        }

        if (started)
        {
            UiManager.instance.StartKeepingScore();

        }
        Debug.DrawRay(transform.position, Vector3.down, Color.red);
        // The ray is 1 unit long and points straight down; with no hit the run ends. This repeats
        // every frame while nothing is below, so GameOver is called each frame.
        if (!(Physics.Raycast(transform.position, Vector3.down, 1f)))
        {
            gameOver = true;
            rb.velocity = new Vector3(0, -25, 0);
            Camera.main.GetComponent<CameraFollow>().gameOver = true;
            GameController.instance.GameOver();
        }
        if (Input.GetMouseButtonDown(0) && !gameOver)
        {
            SwitchDirection();
            MakeHimSlimmer();
            
        }
        if (Input.GetKeyDown(KeyCode.Space) && !gameOver)
        {
            anim.SetTrigger("jump");
            rb.AddForce(Vector3.up * jumpForce,ForceMode.Impulse);
        }
    }

    private void SwitchDirection()
    {
        // Moving along z switches to x and moving along x switches to z; if neither is positive,
        // nothing changes.
        if (rb.velocity.z > 0)
        {
            rb.velocity = new Vector3(speed, 0, 0);
            anim.SetTrigger("goRight");
        }
        else if (rb.velocity.x > 0)
        {
            rb.velocity = new Vector3(0, 0, speed);
            anim.SetTrigger("goLeft");
        }
    }
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Food")
        {
           GameObject f = Instantiate(particle, col.gameObject.transform.position,Quaternion.identity);
           Destroy(col.gameObject);
           Destroy(f,1f);
           ScoreManager.instance.incrementScore();
           scoreBonus.SetActive(true);
           scoreBonus.GetComponent<Animator>().Play("Initial");
           scoreBonus.GetComponent<Animator>().Play("UpUp");
            eatSound.Play();
            // Each food adds 0.3 to x and z scale, the same amount as 30 clicks of slimming.
            MakeHimFatter();

        }

        if(col.gameObject.tag == "WonGame")
        {
            GameObject burgerParticle1 = Instantiate(burgerParticle, col.gameObject.transform.position,Quaternion.identity);
            Destroy(col.gameObject);
            Destroy(burgerParticle1,1f);
            gameOver = true;
            rb.velocity = new Vector3(0, -25, 0);
            Camera.main.GetComponent<CameraFollow>().gameOver = true;
            GameController.instance.GameWon();
        }
    }
      /// <summary>
      /// Runs for any collider leaving, not only food.
      /// </summary>
      void OnTriggerExit(Collider col)
    {
        scoreBonus.SetActive(false);
    }

    void MakeHimFatter(){
        Vector3 playerScale = transform.localScale;
        playerScale.x += 0.3f;
        playerScale.z += 0.3f;
        transform.localScale = playerScale;
    }

    void MakeHimSlimmer(){
        Vector3 playerScale = transform.localScale;
        playerScale.x -= 0.01f;
        playerScale.z -= 0.01f;
        transform.localScale = playerScale;
    }




}
