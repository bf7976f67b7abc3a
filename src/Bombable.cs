using UnityEngine;

/// <summary>
/// Has no behaviour; objects are destroyed by explosions through their "bombable" tag, not this
/// component.
/// </summary>
public class Bombable : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
