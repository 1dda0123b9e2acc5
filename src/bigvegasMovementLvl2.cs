/*
 * Moves and animates a CharacterController character: Update sets Animator bools from key presses
 * and releases, then calls Move. Move drives the character along the camera's forward direction
 * from the vertical axis, turns it with the horizontal axis and pulls it down while airborne.
 * FixedUpdate separately nudges the transform on key-down frames.
 */
using UnityEngine;

public class bigvegasMovementLvl2 : MonoBehaviour
{
    private Animator Anim;

    /// <summary>
    /// Top speed in units per second, reached at full vertical input.
    /// </summary>
    private float movementSpeed = 25f;
    private float speedSmoothTime = 0.1f;
    private float currentSpeed;
    private float speedSmoothVelocity;

    private float rotationSpeed = 0.1f;

    /// <summary>
    /// In Move this is a fixed 9 units per second downward while airborne, not an acceleration.
    /// </summary>
    private float gravity = 9f;
    public float jumpSpeed = 8f;
    private Vector3 moveDirection = Vector3.zero;

    Transform mainCamTransform;

    CharacterController controller;

    // Start is called before the first frame update
    void Start()
    {
        Anim = gameObject.GetComponent<Animator>();

        controller = gameObject.GetComponent<CharacterController>();

        mainCamTransform = Camera.main.transform;
    }

    // Update is called once per frame
    void Update()
    {
        #region Animations-Movement

        //run forward
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            Anim.SetBool("isWalking", true);
        }
        else if (Input.GetKeyUp(KeyCode.UpArrow))
        {
            Anim.SetBool("isWalking", false);
        }

        //run backwords
        else if (Input.GetKeyUp(KeyCode.DownArrow))
        {
            Anim.SetBool("isWalking", false);
        }

        //roll
        if (Input.GetKeyDown(KeyCode.Space))
        {
            Anim.SetBool("isRolling", true);
        }
        else if (Input.GetKeyUp(KeyCode.Space))
        {
            Anim.SetBool("isRolling", false);
        }

        //straif left
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            Anim.SetBool("isWalking", true);
        }
        // straif right
        else if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            Anim.SetBool("isWalking", true);
        }
        else if (Input.GetKeyUp(KeyCode.LeftArrow) || Input.GetKeyUp(KeyCode.RightArrow))
        {
            Anim.SetBool("isWalking", false);
        }

        Move();
        #endregion
    }

    private void Move()
    {
        // Only the vertical axis is read, so the camera direction sets where the character goes
        // and horizontal input only turns it.
        Vector2 inputDirection = new Vector2(0,Input.GetAxisRaw("Vertical"));

        Vector3 cameraForward = mainCamTransform.forward;
        cameraForward.Normalize();
        // Normalized, so any nonzero input gives a unit vector; input strength enters only through
        // targetSpeed.
        Vector3 moveDirection = (cameraForward * inputDirection.y).normalized;

        Vector3 velocity = Vector3.zero;

        if (!controller.isGrounded)
        {
            velocity.y -= gravity;
            // While airborne, this turn and the one at the end both apply, so the character turns
            // twice per frame.
            transform.Rotate(0,Input.GetAxis("Horizontal"),0);
        }

        bool isMoving = moveDirection != Vector3.zero;
        float targetSpeed = movementSpeed * inputDirection.magnitude;
        // SmoothDamp eases currentSpeed to the target over about 0.1 s and keeps its rate in
        // speedSmoothVelocity between frames.
        currentSpeed = Mathf.SmoothDamp(currentSpeed, targetSpeed, ref speedSmoothVelocity, speedSmoothTime);

        // Horizontal and gravity moves go in two Move calls, so isGrounded reflects the last one.
        controller.Move(moveDirection * currentSpeed*Time.deltaTime);
        controller.Move(velocity*Time.deltaTime);
        transform.Rotate(0,Input.GetAxis("Horizontal"),0);
    }

    private void Move2()
    {
        if(controller.isGrounded)
        {
            moveDirection = new Vector3(0.0f, 0.0f, Input.GetAxis("Vertical"));
            moveDirection = transform.TransformDirection(moveDirection);
            moveDirection *= movementSpeed;
        }

        // y is reset on each call, so the fall never builds up speed.
        moveDirection.y = -(gravity * Time.deltaTime);

        controller.Move(moveDirection * Time.deltaTime);

        transform.Rotate(0, Input.GetAxis("Horizontal"), 0);
    }

    void FixedUpdate()
    {
        //move forward
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            // Each nudge is movementSpeed*deltaTime, for example 25*0.02 = 0.5 units at a 0.02 s
            // step.
            transform.position = transform.position + transform.TransformDirection(Vector3.forward) * Time.deltaTime * movementSpeed;
        }
        //move backward
        else if (Input.GetKeyUp(KeyCode.DownArrow))
        {
            transform.position = transform.position - transform.TransformDirection(Vector3.forward) * Time.deltaTime * movementSpeed;
        }
        //roll
        if (Input.GetKeyDown(KeyCode.Space))
        {
            transform.position = transform.position + transform.TransformDirection(Vector3.forward) * Time.deltaTime * movementSpeed;
        }
        //straif left
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            transform.position = transform.position + transform.TransformDirection(Vector3.left) * Time.deltaTime * movementSpeed;
        }
        //straif right
        else if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            transform.position = transform.position + transform.TransformDirection(Vector3.right) * Time.deltaTime * movementSpeed;
        }
    }
}
