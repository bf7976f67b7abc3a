/*
 * Recreates lost ability pickups where the player died.
 */
using UnityEngine;

public class corpse : MonoBehaviour {

    public Transform bomb;
    public GameObject bom;
    public Transform claw;
    public GameObject cla;
    public Transform boots;
    public GameObject boot;

	/// <summary>
	/// Each true flag spawns its prefab at the matching marker's position and rotation; MoveControl
	/// moves this object to the nearest corpse spawn before calling it.
	/// </summary>
	public void spawncorpse (bool hadbomb, bool hadclaw, bool hadboots) {
        if (hadbomb)
        {
            Instantiate(bom, bomb.position, bomb.rotation);
        }
        if ( hadclaw)
        {
            Instantiate(cla, claw.position, claw.rotation);
        }

        if (hadboots)
        {
            Instantiate(boot, boots.position, boots.rotation);
        }
	
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
