/*
 * Escape toggles a pause overlay; pausing sets Time.timeScale to 0, which freezes Time.time and
 * deltaTime-based motion, and resuming restores 1.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour {

    /// <summary>
    /// Static, so every instance and any other script share one pause state.
    /// </summary>
    public static bool Gameispause = false;
    public GameObject pauseMenueUI;

	// Update is called once per frame
	void Update () {

        if(Input.GetKeyDown(KeyCode.Escape))
        {
            if (Gameispause)
            {
                Resume();
            }
            else
            {
                Pause();
            }
        }
	}

    void Resume()
    {
        pauseMenueUI.SetActive(false);
        Time.timeScale = 1f;
        Gameispause = false;
    }

    void Pause()
    {
        {
            pauseMenueUI.SetActive(true);
            Time.timeScale = 0f;
            Gameispause = true;
        }
    }

    public void Quitgame()
    {
        Application.Quit();
        Debug.Log("quit");
    }
}
