using UnityEngine;

public class batSensor : MonoBehaviour {

    public enemyBat bat;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter2D (Collider2D thisCollider)
    {
        if (thisCollider.gameObject.tag == "Player")
        {
            // Setting the flag starts one dive; the bat clears it itself after returning, so
            // re-entry mid-dive has no effect.
            if (!bat.attacking)
            {
                bat.attacking = true;
            }
        }
    }
}
