using UnityEngine;

public class Destrucltable : MonoBehaviour {
    public int currenthealth;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// Takes one health per "playerShot" collision; a starting health of 0 or below still needs one
    /// hit to destroy it.
    /// </summary>
    void OnCollisionEnter2D(Collision2D thisCollision)
    {
        if (thisCollision.gameObject.tag == "playerShot")
        {
            currenthealth -= 1;
            if (currenthealth <= 0)
            {
                Destroy(gameObject);
            }
        }
    }
}
