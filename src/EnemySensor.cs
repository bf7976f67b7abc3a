/*
 * Turns the linked walker around when its trigger meets a surface or waypoint.
 */
using UnityEngine;

public class EnemySensor : MonoBehaviour {

    public enemyWalker ew;
	void OnTriggerEnter2D (Collider2D thisCollider)
    {
        if (thisCollider.gameObject.tag == "surface" || thisCollider.gameObject.tag=="waypoint")
        {
            ew.flip();
        }
    }
}
