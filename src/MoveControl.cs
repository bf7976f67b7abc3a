/*
 * Drives the player's 2D body each frame from input: it flips the sprite, switches between normal
 * gravity and gravity-free climbing, handles single and double jumps, and drops bombs on a
 * cooldown. Sensor scripts write isgrounded, secondjump and climbable, while this object's own
 * triggers set onLadder and grant abilities from pickups. Touching a hazard knocks the player
 * back, suspends steering for hitRecoverTime and costs health; at zero health the abilities are
 * left at the nearest corpse spawn and the player respawns with full health.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoveControl : MonoBehaviour {
    public int playerSpeed = 10;
    public bool facingRight = true;
    public int playerJumpPower = 1250;
    public float moveX;
    public float moveY;

    public Rigidbody2D rb;

    public bool isgrounded;

    public bool doublejump;
    public bool secondjump;

    public bool facingLeft;

    public float lastHit;
    public bool tookHit;
    public float hitRecoverTime;

    public int currenthealth;
    public int fullhealth = 5;

    public Transform spawnpoint;

    public Slider health;

    public bool canclimb;
    public bool climbing;
    public bool climbable;
    public bool onLadder;
    public float climbSpeed = 5f;

    /// <summary>
    /// Drag and gravity scale captured in Start so hit recovery and leaving a climb can restore
    /// them.
    /// </summary>
    private float playerDrag;
    private float playergravity;

    public bool hasbombs;
    public GameObject Bombb;

    public float lastbomb;
    public float bdelay;

    public Vector3 direction;

    public Transform[] corpseSpawns;
    public corpse corps;

    public Animator myAnimator;

    // Use this for initialization
    void Start () {

        health.value = fullhealth;
        currenthealth = fullhealth;
        rb = gameObject.GetComponent<Rigidbody2D>();

        myAnimator = gameObject.GetComponent<Animator>();

        playerDrag = rb.drag;
        playergravity = rb.gravityScale;
    }

    void OnCollisionEnter2D(Collision2D thisCollision)
    {
        if (thisCollision.gameObject.tag == "dangerouse")
        {
            lastHit = Time.time;
            // Zero drag keeps the knockback from being damped; Update restores playerDrag once
            // hitRecoverTime has passed.
            rb.drag = 0;
            tookHit = true;
        
            // Unit vector from the player toward the hazard; negating it pushes the player away at
            // speed 1, so a hazard directly to the right gives velocity (-1, 0), plus an upward
            // force of playerJumpPower/4, 312.5 by default.
            direction = Vector3.Normalize(thisCollision.transform.position - transform.position);
            rb.AddForce(Vector2.up * playerJumpPower / 4);
            rb.velocity = -direction * 1;

            currenthealth -= 1;
            health.value = currenthealth;

            // corpseSpawns needs at least one entry, because the search starts from index 0 and
            // keeps whichever spawn is nearest.
            if(currenthealth <= 0)
            {
                Transform closest = corpseSpawns[0];
                foreach(Transform spawn in corpseSpawns)
                {
                    if (Vector3.Distance(transform.position, spawn.position) <
                        Vector3.Distance(transform.position, closest.position))
                        {
                        closest = spawn;
                    }

                    }
                corps.transform.position = closest.position;
                // Abilities are handed to the corpse before being cleared, so they can be picked
                // up again at that spot.
                corps.spawncorpse(hasbombs, canclimb, doublejump);
                hasbombs = false;
                canclimb = false;
                doublejump = false;
                currenthealth = fullhealth;
                health.value = currenthealth;
                transform.position = spawnpoint.position;
            }
    }
    }

    // Update is called once per frame
    void Update () {



        // Ends the knockback window; until then tookHit stops PlayerMove from overwriting the
        // push-away velocity.
        if (Time.time > lastHit+hitRecoverTime)
        {
            tookHit = false;
            rb.drag = playerDrag;
        }

        PlayerMove();
        // GetKeyDown fires once per press, and bdelay seconds must pass since the last drop.
        if (hasbombs && Input.GetKeyDown(KeyCode.F) && Time.time > lastbomb + bdelay)
        {
            Instantiate(Bombb, transform.position, transform.rotation);
            lastbomb = Time.time;
        }
    }

    public void PlayerMove()
    {
        moveX = Input.GetAxisRaw("Horizontal");

        // Flips only when the input sign disagrees with the facing, so holding a direction does
        // not mirror the scale every frame; zero input keeps the current facing.
        if (moveX <0 && !facingLeft)
        {
            FlipPlayer();
        }
        else if(moveX > 0 && facingLeft)
        {
            FlipPlayer();
        }

      

        if(Mathf.Abs(moveX) > 0.1)
        {
            myAnimator.SetBool("walking",true);
        }
        else
        {
            //Sets AnimtionParameter walking to false
            myAnimator.SetBool("walking", false);
        }
        // && binds tighter than ||, so this reads (canclimb && climbable) || onLadder: a ladder
        // needs no claw, but a wall does.
        if (canclimb && climbable || onLadder)
        {
            moveY = Input.GetAxisRaw("Vertical");
            // Inside the 0.2 dead zone no climb starts; once climbing, the else branch holds the
            // player still vertically.
            if (Mathf.Abs(moveY) > .2f)
            {
                rb.gravityScale = 0;
                myAnimator.SetBool("climbing",true);
                climbing = true;
                rb.velocity = new Vector2(rb.velocity.x, moveY * climbSpeed);
            }
            else if (climbing)
            {
                rb.velocity = new Vector2(rb.velocity.x, 0);
            }
        }
        else
        {
            // Any frame without a climbable spot ends climbing and restores the saved gravity.
            climbing = false;
            myAnimator.SetBool("climbing", false);
            rb.gravityScale = playergravity;
        }

        // secondjump is set by an airborne jump and cleared by the ground sensor on landing, so
        // doublejump allows one extra jump per flight.
        if (isgrounded || (doublejump&& !secondjump))
        {
            if (Input.GetButtonDown("Jump"))
            {
                if (!isgrounded)
                {
                    secondjump = true;
                }
            Jump();
            }
        }
        if (!tookHit)
        {
            rb.velocity = new Vector2(moveX * playerSpeed, rb.velocity.y);
        }


        if (!isgrounded)
        {
            myAnimator.SetBool("jumping",true);
        }
        else
        {
            myAnimator.SetBool("jumping",false);
        }
    }

    void Jump()
    {

        // The force adds to the current velocity, so a double jump made while falling rises less.
        rb.AddForce(Vector2.up * playerJumpPower);
    }

    void FlipPlayer()
    {
        facingLeft = !facingLeft;
        Vector2 newScale = gameObject.transform.localScale;
        newScale.x *= -1;
        transform.localScale = newScale;
    }

    public void OnTriggerEnter2D(Collider2D thisCollider)
    {
        // Pickups tagged boots, claw or bomb grant an ability and are destroyed; ladder only marks
        // contact.
        if (thisCollider.gameObject.tag == "ladder")
        {
            onLadder = true;
        }
        else if (thisCollider.gameObject.tag == "boots")
        {
            doublejump = true;
            Destroy(thisCollider.gameObject);
        }
        else if (thisCollider.gameObject.tag == "claw")
        {
            canclimb = true;
            Destroy(thisCollider.gameObject);
        }
        else if (thisCollider.gameObject.tag == "bomb")
        {
            hasbombs = true;
            Destroy(thisCollider.gameObject);
        }
    }
    /// <summary>
    /// Re-sets onLadder on every physics step of overlap, so leaving one of two overlapping ladders
    /// does not leave the flag false.
    /// </summary>
    public void OnTriggerStay2D(Collider2D thisCollider)
    {
        if (thisCollider.gameObject.tag == "ladder")
        {
            onLadder = true;
        }
    }
    public void OnTriggerExit2D(Collider2D thisCollider)
    {
        if (thisCollider.gameObject.tag == "ladder")
        {
            onLadder = false;
        }
    }
}
