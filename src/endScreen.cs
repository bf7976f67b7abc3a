using UnityEngine;
using UnityEngine.SceneManagement;

public class endScreen : MonoBehaviour {

    /// <summary>
    /// Fires for any collider entering, with no tag or layer filtering.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D thisCollider){
        // Build index 2 is the ending scene; reordering scenes changes the target.
        SceneManager.LoadScene(2);
    }
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
