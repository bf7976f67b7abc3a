using UnityEngine;

public class ForwardSensor : MonoBehaviour {

    public MoveControl mControl;

    void OnTriggerEnter2D (Collider2D other)
    {
        if (other.gameObject.tag == "surface" || other.gameObject.tag== "bombable")
        {
            // Climbing needs both this flag and canclimb; bombable blocks count as climbable
            // walls.
            mControl.climbable = true;
        }
    }

    void OnTriggerExit2D (Collider2D other)
    {
        if (other.gameObject.tag == "surface" || other.gameObject.tag=="bombable")
        {
            // Leaving any single wall clears the flag, even if another overlapping wall is still
            // touched.
            mControl.climbable = false;
        }
    }
}
