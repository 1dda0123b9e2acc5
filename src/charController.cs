/*
 * Drives a character from input each frame: vertical input, clamped so it only moves forward,
 * translates it along local Z at FlyingSpeed, and horizontal input yaws it at rotationSpeed
 * degrees per second. Animator parameters follow that movement. Each physics step ends the game
 * through GameMng once the character drops below y = 0. Collisions either win the game or raise
 * stamina and widen the character; script reads stamina every frame.
 */
using UnityEngine;

public class charController : MonoBehaviour
{
   public float FlyingSpeed = 5f;
    public float rotationSpeed = 150f;
    /// <summary>
    /// Static, so every charController shares one Animator reference: the one from whichever
    /// instance ran Start last.
    /// </summary>
    private static Animator animation;
    public float stamina;
    // Use this for initialization
    void Start()
    {
        animation = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        float translation = Input.GetAxis("Vertical");
        // Backward input is discarded: -1 becomes 0, so the character never moves backward.
        translation = Mathf.Clamp01(translation);
        float rotation = Input.GetAxis("Horizontal");
        // For example, input 1, a 0.02 s frame and FlyingSpeed 5 give 0.1 units this frame.
        translation *= Time.deltaTime * FlyingSpeed;
        rotation *= Time.deltaTime * rotationSpeed;
        transform.Translate(0, 0, translation);
        transform.Rotate(0, rotation, 0);

        if (Input.GetButtonDown("Jump"))
        {
            animation.SetTrigger("isKicking");
        }

        if (translation != 0)
        {
            animation.SetBool("isFlying", true);
        }
        else
        {
            animation.SetBool("isFlying", false);
        }
    }

    private void FixedUpdate()
    {
        if (transform.position.y < 0)
        {
            FindObjectOfType<GameMng>().EndGame();
        }
    }

    void OnCollisionEnter(Collision coll)
    {
        if (coll.gameObject.name == "Hamburger")
        {
            FindObjectOfType<GameMng>().WinGame();
        }
        // These checks are not exclusive. Food adds 150 stamina and 3 speed, so the first pickup
        // takes FlyingSpeed from 5 to 8.
        if (coll.gameObject.tag=="food")
        {
            stamina += 150f;
            FlyingSpeed += 3f;
            Debug.Log("item aquired  " + FlyingSpeed);
            MakeHimFatter();
        }
        if (coll.gameObject.tag == "item")
        {
            stamina += 50f;
            Debug.Log("item aquired  " + stamina);
            MakeHimFatter();
        }
    }

    /// <summary>
    /// Each call adds 0.3 to x and z and leaves y unchanged.
    /// </summary>
    void MakeHimFatter()
    {
        Vector3 _scale = transform.localScale;
        _scale.x += 0.3f;
        _scale.z += 0.3f;
        transform.localScale = _scale;
    }
}
