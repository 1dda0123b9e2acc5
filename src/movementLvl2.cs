/*
 * Moves a CharacterController character. Update sets the isWalking and isJumping animator bools
 * from arrow and space key edges, then calls Move. Move pushes the controller along the main
 * camera's forward by vertical input at a smoothed speed and yaws it from horizontal input.
 * Gravity applies only while the controller is not grounded. FixedUpdate also nudges the transform
 * directly on key presses.
 */
using UnityEngine;

public class movementLvl2 : MonoBehaviour
{
    public float jumpSpeed = 8.0f;
    private float movementSpeed = 20.0f;
    private float speedSmoothTime = 0.1f;
    private float rotationSpeed = 0.1f;
    private float gravity = 9f;

    private Animator Anim;
    private float currentSpeed;
    private float speedSmoothVelocity;
    private Vector3 moveDirection = Vector3.zero;
    private Transform mainCamTransform;
    private CharacterController controller;

    // Use this for initialization
    void Start()
    {
        Anim = gameObject.GetComponent<Animator>();
        controller = gameObject.GetComponent<CharacterController>();
        // Camera.main is the camera tagged MainCamera; without one this is null and Move fails.
        mainCamTransform = Camera.main.transform;
    }

    // Update is called once per frame
    void Update()
    {
        // The else-if chain means only one walk change per frame.
        if (Input.GetKeyDown(KeyCode.UpArrow)) {
            Anim.SetBool("isWalking", true);
        } else if (Input.GetKeyUp(KeyCode.UpArrow)) {
            Anim.SetBool("isWalking", false);
        } else if (Input.GetKeyUp(KeyCode.DownArrow)) {
            Anim.SetBool("isWalking", false);
        }

        if(Input.GetKeyDown(KeyCode.Space)) {
            Anim.SetBool("isJumping", true);
        } else if (Input.GetKeyUp(KeyCode.Space)){
            Anim.SetBool("isJumping", false);
        }

        // This chain runs after the up/down chain. Releasing up and pressing left in the same
        // frame leaves isWalking true, because this chain writes last.
        if (Input.GetKeyDown(KeyCode.LeftArrow)) {
            Anim.SetBool("isWalking", true);
        }
        else if (Input.GetKeyDown(KeyCode.RightArrow)) {
            Anim.SetBool("isWalking", true);
        }
        else if (Input.GetKeyUp(KeyCode.LeftArrow) || Input.GetKeyUp(KeyCode.RightArrow)) {
            Anim.SetBool("isWalking", false);
        }

        Move();
    }

    void Move() {
        // Only the vertical axis is used. For keys, the raw value is -1, 0 or 1 with no smoothing.
        Vector2 input = new Vector2(0, Input.GetAxisRaw("Vertical"));
        Vector3 direction = mainCamTransform.forward;
        direction.Normalize();
        // Normalizing after scaling makes negative input point backward. Zero input yields a zero
        // vector.
        Vector3 forward = (direction * input.y).normalized;
        Vector3 desiredDirection = Vector3.zero;

        if (!controller.isGrounded) {
            // A constant 9 units per second downward, not an accelerating fall.
            desiredDirection.y -= gravity;
            // With the rotation at the end of Move, airborne yaw is doubled: horizontal 1 turns 2
            // degrees per frame in the air and 1 on the ground.
            transform.Rotate(0, Input.GetAxis("Horizontal"), 0);
        }

        // Input of 1 or -1 targets 20; no input targets 0.
        float targetSpeed = movementSpeed * input.magnitude;
        // speedSmoothVelocity must persist between frames for SmoothDamp to ease speed toward the
        // target over roughly 0.1 s.
        currentSpeed = Mathf.SmoothDamp(currentSpeed, targetSpeed, ref speedSmoothVelocity, speedSmoothTime);

        controller.Move(forward * currentSpeed * Time.deltaTime);
        controller.Move(desiredDirection * Time.deltaTime);

        // Not scaled by deltaTime, so the turn rate rises with frame rate.
        transform.Rotate(0, Input.GetAxis("Horizontal"), 0);
    }

    void Move2() { 
            if (controller.isGrounded)
            {
            moveDirection = new Vector3(0, 0, Input.GetAxis("Vertical"));
            moveDirection = transform.TransformDirection(moveDirection);
            moveDirection *= movementSpeed;
                if (Input.GetButton("Jump"))
                {
                    moveDirection.y = jumpSpeed;
                }
            }
            moveDirection.y = -gravity * Time.deltaTime;
            controller.Move(moveDirection * Time.deltaTime);
            transform.Rotate(0, Input.GetAxis("Horizontal"), 0);
    }

    void FixedUpdate() {
        // GetKeyDown holds only during the frame of the press, so a press gives one nudge. With
        // the default 0.02 s fixed step, that is 0.4 units.
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            transform.position += transform.TransformDirection(Vector3.forward) * Time.deltaTime * movementSpeed;
        } else if (Input.GetKeyUp(KeyCode.DownArrow)) {
            transform.position -= transform.TransformDirection(Vector3.forward) * Time.deltaTime * movementSpeed;
        }

        if (Input.GetKeyDown(KeyCode.Space))
        {
            transform.position += transform.TransformDirection(Vector3.forward) * Time.deltaTime * movementSpeed;
        }

        // Left and right slide the character sideways along its own axes on the press.
        if (Input.GetKeyDown(KeyCode.LeftArrow)) {
            transform.position += transform.TransformDirection(Vector3.left) * Time.deltaTime * movementSpeed;
        }
        else if (Input.GetKeyDown(KeyCode.RightArrow)) {
            transform.position += transform.TransformDirection(Vector3.right) * Time.deltaTime * movementSpeed;
        }

    }
}
