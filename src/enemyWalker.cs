using UnityEngine;

public class enemyWalker : MonoBehaviour {

    public float speed = 2f;
    public int direction = 1;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Translate is in local space by default, so the mirrored scale and direction sign
        // together set travel direction.
        transform.Translate(transform.right * speed * direction *Time.deltaTime);
	}

    public void flip()
    {
        Vector2 newScale = gameObject.transform.localScale;
        // Mirrors the sprite; direction is negated separately because scale alone does not reverse
        // movement.
        newScale.x *= -1;
        transform.localScale = newScale;
        direction *= -1;
    }
}
