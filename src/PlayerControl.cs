/*
 * A simpler player controller that moves a Rigidbody2D from horizontal input, with jumps and a
 * punch trigger sent to the Animator. isGrounded is never set in this class, and jumping and
 * punching only work while it is true. CenterPoint is copied to debug each frame, and followCombat
 * reads it for the camera's x position.
 */
using UnityEngine;

public class PlayerControl : MonoBehaviour {

    public int playerSpeed = 10;
    public bool facingRight = true;
    public int playerJumpPower = 1250;
    public float moveX;
    public Animator myAnimator;

    public Vector3 CenterPoint;

    public bool isGrounded;

    public Transform enemy;

    public Transform debug;

    public GameObject lPunchFrame;
	// Update is called once per frame
	void Update () {
        PlayerMove();

        debug.position = CenterPoint;
	}

    void PlayerMove()
    {
        moveX = Input.GetAxisRaw("Horizontal");

        if (moveX != 0)
        {
            myAnimator.SetBool("walk", true);
            // Inside moveX != 0, the >= 0 and <= 0 tests act as > 0 and < 0, so the sprite flips
            // only when input points away from facingRight.
            if (moveX >=0 && !facingRight)
            {
                FlipPlayer();
            }
            else if ( moveX <=0 && facingRight)
            {
                FlipPlayer();
            }
        }
        else
        {
            myAnimator.SetBool("walk", false);
        }

        if (isGrounded)
        {
            if (Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.UpArrow) || Input.GetButtonDown("Jump"))
            {
                Jump();
            }
            if(Input.GetButtonDown("Fire1"))
            {
                myAnimator.SetTrigger("punch");
            }
        }

        myAnimator.SetBool("jump", !isGrounded);

        // Keeps vertical velocity from physics and replaces horizontal velocity with input times
        // playerSpeed, so -1 × 10 gives -10.
        gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(moveX * playerSpeed, gameObject.GetComponent<Rigidbody2D>().velocity.y);
    }

    void FlipPlayer()
    {
        facingRight = !facingRight;
        Vector2 localScale = gameObject.transform.localScale;
        localScale.x *= -1;
        transform.localScale = localScale;
    }

    void Jump()
    {
        gameObject.GetComponent<Rigidbody2D>().AddForce(Vector2.up * playerJumpPower);
    }

    /// <summary>
    /// Shows the punch hitbox object; LPunchEnd hides it, so the two must bracket each punch.
    /// </summary>
    void LPunch()
    {
        lPunchFrame.SetActive(true);
    }

    void LPunchEnd()
    {
        lPunchFrame.SetActive(false);
    }



}
