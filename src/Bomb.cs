using UnityEngine;

public class Bomb : MonoBehaviour {
    public GameObject bombeffect;

    public float deploytime;

    public float delay;
	// Use this for initialization
	void Start () {

        // Records the spawn moment; the bomb explodes once delay seconds have passed since this
        // time.
        deploytime = Time.time;
	
	}
	
	// Update is called once per frame
	void Update () {

        if (Time.time>deploytime + delay)
        {
            // The effect is spawned before this object is destroyed, at the bomb's last position
            // and rotation.
            Instantiate(bombeffect, transform.position, transform.rotation);
            Destroy(gameObject);
        }


	
	}
}
