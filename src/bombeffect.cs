using UnityEngine;

public class bombeffect : MonoBehaviour {

    public float delay;
	// Use this for initialization
	void Start () {
        // The blast removes itself after delay seconds; only objects entering its trigger within
        // that window are destroyed.
        Destroy(gameObject, delay);
	
	}
	
    void OnTriggerEnter2D (Collider2D thisCollider)
    {
        if (thisCollider.gameObject.tag == "bombable")
        {
            Destroy(thisCollider.gameObject);
        }
    }
	// Update is called once per frame
	void Update () {
	
	}
}
