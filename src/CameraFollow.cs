using UnityEngine;

public class CameraFollow : MonoBehaviour {

    public Transform target;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Z is fixed at -10 so the camera stays in front of the 2D scene while tracking x and y.
        transform.position = new Vector3(target.position.x, target.position.y, -10);
	}
}
