/*
 * Counts the surface and bombable colliders overlapping this trigger and keeps MoveControl
 * grounded while any of them remain.
 */
using UnityEngine;

public class groundCheck : MonoBehaviour {

    public MoveControl mControl;
    int surfaces;

    void OnTriggerEnter2D (Collider2D other)
    {
        if (other.gameObject.tag == "surface" || other.gameObject.tag == "bombable")
        {
            surfaces++;
            mControl.isgrounded = true;
            // Touching any surface re-arms the double jump by clearing secondjump.
            mControl.secondjump = false;
        }
    }
    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "surface" || other.gameObject.tag == "bombable")
        {
            // Grounding clears only when the last surface touched is left.
            if (--surfaces == 0)
                mControl.isgrounded = false;
        }
    }
}
