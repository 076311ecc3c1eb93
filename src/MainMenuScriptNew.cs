/*
 * Main menu. Start shows the saved cash, initialises ads and counts launches for the rating
 * prompt. Update toggles the video button on ad readiness, opens the exit dialog on Escape and
 * zooms the camera after Play. A finished rewarded video adds 500 cash.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class MainMenuScriptNew : MonoBehaviour
{

	public GameObject MainMenuButtons;
	public GameObject BusMenuButtons;
	public GameObject RateUsDialog;
	public GameObject ExitDialog, SettingDialouge;
	public Text cashText;
    public GameObject VideoButton; 
	// Use this for initialization
	public static bool isplay = false;
	void Start ()
	{
		Time.timeScale = 1;
        cashText.text = PlayerPrefs.GetInt("UserCash")+" Xp";
        // The second argument is the ads test-mode flag.
        Advertisement.Initialize("YOUR_GAME_ID", false);

        RateUsDialog.SetActive (false);
		ExitDialog.SetActive (false);
		MainMenuButtons.SetActive (true);

		// The counter starts at 1, so the prompt shows on the 3rd, 6th, 9th launch and so on,
		// until AlreadyRated is set.
		int numOfLaunches = PlayerPrefs.GetInt ("ShowRateDialog", 1);
		int alreadyRated = PlayerPrefs.GetInt ("AlreadyRated");
		if (alreadyRated == 0 && numOfLaunches % 3 == 0) {
			ShowRateDialog ();
		}
		numOfLaunches++;
		PlayerPrefs.SetInt ("ShowRateDialog", numOfLaunches);

		isplay = false;
	}

	public void PlayButtonClicked ()
	{
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		MainMenuButtons.SetActive (false);
		BusMenuButtons.SetActive (true);
		isplay = true;
		BusSelectionScriptNew.isback = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
        // The no-argument check covers the default placement, while VideoButtonClicked shows the
        // "rewardedVideo" placement.
        if (Advertisement.IsReady())
        {
            VideoButton.SetActive(true);
        }
        else
        {
            VideoButton.SetActive(false);
        }

		// On Android the back key arrives as Escape.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			ShowExitDialog ();
		}

		// Narrows the field of view by 40 degrees per second. From 80 it reaches the floor of 60
		// in 0.5 s.
		if (isplay) {
			Camera.main.fieldOfView -= 40 * Time.deltaTime;
		}

		// The clamp also runs when isplay is false, so the view never stays below 60.
		if (Camera.main.fieldOfView < 60) {
			Camera.main.fieldOfView = 60;
		}
		
	}

	public void ShowRateDialog ()
	{
		RateUsDialog.SetActive (true);
		MainMenuButtons.SetActive (false);
	}

    public void SettingbuttonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        SettingDialouge.SetActive(true);
        MainMenuButtons.SetActive(false);
    }
    public void SettingOkButtonClicked()
    {
       
        SettingDialouge.SetActive(false);
        MainMenuButtons.SetActive(true);
    }

    public void LikeButtonClicked ()
	{
		// Stored before the store page opens, so the rating prompt is not shown again.
		PlayerPrefs.SetInt ("AlreadyRated", 1);
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		
		RateUsDialog.SetActive (false);
		MainMenuButtons.SetActive (true);
		Application.OpenURL ("market://details?id=com.altelor.parking.simulator.free");
	}
	
	public void FacebookButtonClicked ()
	{
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
	}
	
	public void TwitterButtonClicked ()
	{
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
	}
	
	public void LaterButtonClicked ()
	{
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		RateUsDialog.SetActive (false);
		MainMenuButtons.SetActive (true);
	}
	
	/// <summary>
	/// Shows an ad from the default placement if one is ready, otherwise AdsCalling's interstitial.
	/// </summary>
	public void ShowExitDialog ()
	{
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		MainMenuButtons.SetActive (false);
		ExitDialog.SetActive (true);
		if (Advertisement.IsReady()) {
			Advertisement.Show ();
		} else {
			FindObjectOfType<AdsCalling> ().ShowInterstialAd ();
		}
	}
	
	public void YesButtonClicked ()
	{
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		Application.Quit ();
	}
	
	public void NoButtonClicked ()
	{
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		MainMenuButtons.SetActive (true);
		ExitDialog.SetActive (false);
	}
	
	public void QuitButtonClicked ()
	{
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		ShowExitDialog ();
	}
	
	public void MoreAppsButtonClicked ()
	{
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		Application.OpenURL ("market://search?q=pub:AlteLor");
	}

    public void VideoButtonClicked()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
    }

    /// <summary>
    /// Only a Finished ad pays. The new total is saved and shown at once.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                int coins = PlayerPrefs.GetInt("UserCash");
                coins += 500;
                PlayerPrefs.SetInt("UserCash", coins);
                cashText.text = coins + " Xp";
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }
}
