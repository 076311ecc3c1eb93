/*
 * Pause menu and control-scheme picker. Each option moves the tick mark, swaps the visible
 * steering or left/right controls, and saves "Controls" (1 steering, 2 buttons, 3 tilt), which
 * GameplayScript.Awake reads. The static isGamePaused flag stops GameplayScript's countdown.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
public class PauseMenuScript : MonoBehaviour
{
	public GameObject PauseDialog;
	public static bool isGamePaused;
	public GameObject buttonsTick, steeringTick,TiltTick, LeftButton, RightButton;
	public GameObject buttonopotionimage, steeringoptionimage, Tiltoptionimage;
	public GameObject Steering;
	
	bool isplayeractive;
	// Use this for initialization
	void Start ()
	{
		isGamePaused = false;
		// Default 1 (steering) matches GameplayScript. Values outside 1 to 3 leave the ticks as
		// placed in the scene.
		int ctrl = PlayerPrefs.GetInt ("Controls", 1);		
		if (ctrl == 1) {
			steeringTick.SetActive (true);
			buttonsTick.SetActive (false);
		    TiltTick.SetActive(false);
		}
		if (ctrl == 2) {
			steeringTick.SetActive (false);
			buttonsTick.SetActive (true);
            TiltTick.SetActive(false);
        }
        if (ctrl == 3)
        {
            steeringTick.SetActive(false);
            buttonsTick.SetActive(false);
            TiltTick.SetActive(true);
        }
    }
	
	public void ButtonsOptionClicked() {
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		steeringTick.SetActive (false);
		buttonsTick.SetActive (true);
	    TiltTick.SetActive(false);
		Steering.SetActive (false);
		LeftButton.SetActive (true);
		RightButton.SetActive (true);
		PlayerPrefs.SetInt ("Controls", 2);
	}
	
	public void SteeringOptionClicked() {
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		steeringTick.SetActive (true);
		buttonsTick.SetActive (false);
	    TiltTick.SetActive(false);
		Steering.SetActive (true);
		LeftButton.SetActive (false);
		RightButton.SetActive (false);
		PlayerPrefs.SetInt ("Controls", 1);
	}
	/// <summary>
	/// This hides both control sets, but tilt input itself is only turned on by
	/// GameplayScript.Awake, so it applies from the next level load.
	/// </summary>
	public void TiltOptionClicked() {
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		steeringTick.SetActive (false);
		buttonsTick.SetActive (false);
	    TiltTick.SetActive(true);
		Steering.SetActive (false);
		LeftButton.SetActive (false);
		RightButton.SetActive (false);
		PlayerPrefs.SetInt ("Controls", 3);
	}
	public void ShowPauseDailog ()
	{
		PauseDialog.SetActive (true);
        Time.timeScale = 0;
	}

	public void HidePauseDialog ()
	{
		PauseDialog.SetActive (false);
        Time.timeScale = 1;
	}
	
	/// <summary>
	/// Unlike GameplayScript.pausebuttonclicked, this shows an ad on every pause, falling back to
	/// AdsCalling's interstitial.
	/// </summary>
	public void PauseButtonClicked ()
	{
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		isGamePaused = true;
		ShowPauseDailog ();
		if (Advertisement.IsReady()) {
			Advertisement.Show ();
		} else {
			FindObjectOfType<AdsCalling> ().ShowInterstialAd ();
		}
	}
	
	public void ResumeButtonClicked ()
	{ Time.timeScale = 1;
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play(); 
		isGamePaused = false;
		HidePauseDialog ();
	}
	
	/// <summary>
	/// Static fields and Time.timeScale outlive a scene load, so both are reset before reloading
	/// the current level.
	/// </summary>
	public void RestartButtonClicked ()
	{
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		isGamePaused = false;
        Time.timeScale = 1;
        Application.LoadLevel (Application.loadedLevel);
	}
	
	public void HomeButtonClicked ()
	{
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		isGamePaused = false;
        Time.timeScale = 1;
        Application.LoadLevel ("MainMenu");
	}

	public void playerisactive ()
	{
		
	}
}
