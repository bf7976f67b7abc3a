using UnityEngine;

public class followCombat : MonoBehaviour {

    public PlayerControl pControl;

    public Camera cam;
	// Use this for initialization
	void Start () {

        cam = gameObject.GetComponent<Camera>();
	
	}
	
	// Update is called once per frame
	void Update () {
        // Only x follows the player; y is held at 1 and z at -10 for a fixed framing.
        transform.position = new Vector3(pControl.CenterPoint.x, 1, -10);
	}
}
