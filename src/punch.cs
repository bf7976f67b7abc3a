using UnityEngine;

public class punch : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter2D (Collider2D collision)
    {
        // Only logs the hit; no damage is applied.
        Debug.Log("I hit a thing");
    }
}
