/*
 * Runs an endless-runner character that only acts while isGame is set. FixedUpdate pushes it right
 * at speed, and Update handles jumps from a mouse click or a touch start. A jump from the ground
 * uses jumpSpeed; one in the air uses doubleJumpSp, and both first zero the vertical velocity.
 * Grounding comes from the footCollide on the object named footCollider. Once isLose is set from
 * outside, forward motion stops, the rigidbody's constraints are freed and it spins.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]

public class charMovement : MonoBehaviour {

    public float speed = 5;
    public float jumpSpeed = 10;
    public float doubleJumpSp = 20;
    public bool isJump = false;
    public bool isLose = false;

    public bool isGame = false;

    footCollide footColli;
    /// <summary>
    /// Counts jumps since the last grounded frame; with maxJumpCount 2 the second tap in the air is
    /// still allowed.
    /// </summary>
    int jumpCount = 0;
    int maxJumpCount = 2;

    public string lastWallName = string.Empty;

	void Start () {
        footColli = GameObject.Find("footCollider").GetComponent<footCollide>();
	}

    public void ContinuePlay()
    {
        transform.eulerAngles = new Vector3(0, 0, 0);
        // Resets rotation and moves the character back to a fixed spot.
        transform.position = new Vector3(-37, 3.7f, 0);
    }
	
	// Update is called once per frame
	void Update () {

        if (isGame == false)
            return;

        if (isLose == true)
        {
            // This runs every frame after a loss, so the torque keeps adding up.
            rigidbody.AddTorque(Vector3.forward * 10.0f);
            rigidbody.constraints = RigidbodyConstraints.None;
        }
        else
        {
            // isJump marks a jump made on the previous frame; it is counted whether or not the
            // foot has left the platform yet, and a grounded frame without one resets the count.
            // Example: a ground jump makes jumpCount 1, one air jump makes it 2, and a third tap
            // is refused.
            if (footColli.isGround == true)
            {
                if (isJump == true)
                {
                    jumpCount++;
                    isJump = false;
                }
                else
                {
                    isJump = false;
                    jumpCount = 0;
                }
            }
            else
            {
                if (isJump == true)
                {
                    jumpCount++;
                    isJump = false;
                }
            }

            if(Input.GetMouseButtonDown(0))
            {
                if (footColli.isGround == true)
                {
                    // Vertical velocity is zeroed first so every jump gives the same lift whether
                    // the character is rising or falling.
                    rigidbody.velocity = new Vector3(rigidbody.velocity.x, 0, 0);
                    rigidbody.AddForce(0, jumpSpeed, 0, ForceMode.VelocityChange);
                    isJump = true;
                }
                else if (jumpCount < maxJumpCount)
                {
                    rigidbody.velocity = new Vector3(rigidbody.velocity.x, 0, 0);
                    rigidbody.AddForce(0, doubleJumpSp, 0, ForceMode.VelocityChange);
                    isJump = true;
                }
            }

            // A touch also reported as a mouse press has jumped above already.
            if (Input.touchCount == 0 || Input.GetMouseButtonDown(0))
                return;

            // Only the first touch is read, and only on the frame it begins.
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                if(footColli.isGround == true)
                {
                    rigidbody.velocity = new Vector3(rigidbody.velocity.x, 0 , 0);
                    rigidbody.AddForce(0, jumpSpeed, 0, ForceMode.VelocityChange);
                    isJump = true;
                }
                else if(jumpCount < maxJumpCount)
                {
                    rigidbody.velocity = new Vector3(rigidbody.velocity.x, 0, 0);
                    rigidbody.AddForce(0, doubleJumpSp, 0, ForceMode.VelocityChange);
                    isJump = true;
                }
            }
        }
	}

    void FixedUpdate()
    {
        if (isGame == false)
            return;

        if (isLose == false)
            transform.Translate(Vector3.right * speed * Time.deltaTime);
    }
}
