/*
 * Tracks walls in front of the player so MoveControl knows when a wall can be climbed.
 */
using UnityEngine;

public class ForwardSensor : MonoBehaviour {

    public MoveControl mControl;
    /// <summary>
    /// Number of surface or bombable colliders overlapping this trigger; climbable stays true while
    /// it is above zero.
    /// </summary>
    int walls;

    void OnTriggerEnter2D (Collider2D other)
    {
        if (other.gameObject.tag == "surface" || other.gameObject.tag== "bombable")
        {
            walls++;
            mControl.climbable = true;
        }
    }

    void OnTriggerExit2D (Collider2D other)
    {
        if (other.gameObject.tag == "surface" || other.gameObject.tag=="bombable")
        {
            // The flag clears only when the last wall touched is left.
            if (--walls == 0)
                mControl.climbable = false;
        }
    }
}
