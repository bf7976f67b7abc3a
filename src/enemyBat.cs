/*
 * Moves a bat through a dive-and-return cycle: while attacking is true it flies to lowPoint, then
 * back to the current waypoint, then stops attacking and switches waypoint. batSensor sets
 * attacking when the player enters its trigger.
 */
using UnityEngine;

public class enemyBat : MonoBehaviour {
    public float flySpeed;

    public bool attacking;
    public Animator myAnim;
    public Transform lowPoint;
    public Transform[] wayPoints;

    public int targetPoint;
    /// <summary>
    /// False while diving toward lowPoint, true on the way back.
    /// </summary>
    public bool returning;

    public float speed;

    

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
        if (attacking)
        {
            myAnim.SetBool("attacking", true);

            if (!returning)
            {
                float step = speed * Time.deltaTime;
                transform.position = Vector2.MoveTowards(transform.position,lowPoint.position, step);
                if (Vector2.Distance(transform.position, lowPoint.position) <.02f)
                {
                    returning = true;
                }

            }
            else
            {
                // The return runs at 70% of speed, so speed 5 gives 3.5 units per second.
                float step = (speed * .7f) * Time.deltaTime;
                transform.position = Vector2.MoveTowards(transform.position, wayPoints[targetPoint].position, step);
                if (Vector2.Distance(transform.position,wayPoints[targetPoint].position) < .02f)
                {
                    returning = false;
                    attacking = false;
                    // Snaps onto the waypoint, since the check only required being within 0.02,
                    // then alternates targetPoint between 1 and 0, so wayPoints needs both
                    // indices.
                    transform.position = wayPoints[targetPoint].position;
                    if (targetPoint == 1)
                    {
                        targetPoint = 0;
                    }
                    else
                    {
                        targetPoint = 1;
                    }
                }

            }
        }
        else
        {
            myAnim.SetBool("attacking", false);
        }
	}
}
