/*
 * Start-menu buttons: one loads the scene at build index 1, the other quits.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class startScreen : MonoBehaviour {
    public void startGame()
    {
        SceneManager.LoadScene(1);
    }

    public void Quitgame()
    {
        Application.Quit();
        Debug.Log("quit");
    }
}
