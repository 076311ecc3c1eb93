/*
 * Lose-screen buttons: restart reloads the current scene and home loads the main menu. Both play
 * the shared click sound, which needs a buttonclick object, and reset the time scale, which
 * persists across loads.
 */
using UnityEngine;

public class GameFailScript : MonoBehaviour
{
	public Transform cars;
	// Use this for initialization
	void Start ()
	{
	
	}

    public void RestartButtonClicked()
    {
        Time.timeScale = 1;
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
		Application.LoadLevel(Application.loadedLevel);
    }

    public void HomeButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        Time.timeScale = 1;
        Application.LoadLevel("MainMenu");
    }

}
