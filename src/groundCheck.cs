using UnityEngine;

public class groundCheck : MonoBehaviour {

    public MoveControl mControl;

    void OnTriggerEnter2D (Collider2D other)
    {
        if (other.gameObject.tag == "surface" || other.gameObject.tag == "bombable")
        {
            // Landing also resets secondjump so the double jump becomes available again.
            mControl.isgrounded = true;
            mControl.secondjump = false;
        }
    }
    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "surface" || other.gameObject.tag == "bombable")
        {
            // Exiting one surface clears grounding even while still standing on an adjacent one.
            mControl.isgrounded = false;
        }
    }
}
