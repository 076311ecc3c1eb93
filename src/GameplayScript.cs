/*
 * Runs one timed level. Awake shows the bus picked in PlayerPrefs, points the camera at it and
 * applies the saved control scheme. Update counts LevelTime down while the game is started and not
 * paused, and calls ShowGameOver once the time reaches zero. ShowGameComplete pays 500 times the
 * level number, records stars and unlocks the next level. Both end paths hide the controls, freeze
 * the vehicle and show an image for 2 s, then show an interstitial ad and, 1.7 s later, the result
 * dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using EVP;
using UnityEngine.Purchasing;

public class GameplayScript : MonoBehaviour
{
    public GameObject[] GameButtons;
    /// <summary>
    /// Static, so other scripts share it. ObjectiveDialogScript also sets it true, and Update only
    /// counts down while it is true.
    /// </summary>
    public static bool isGameStarted;
    /// <summary>
    /// Set by both end paths so the timeout branch in Update calls ShowGameOver only once.
    /// </summary>
    public static bool isGameComplete;
    public UnityEngine.UI.Text TimeText;
    public float LevelTime;
    float currentTime;
    /// <summary>
    /// Star thresholds, passed with the remaining time to StarClass.SetStars.
    /// </summary>
    public float star1, star2, star3;

    public GameObject GameCompleteDialog;
    public GameObject GameFailDialog;

    public Text RewardText;

	public GameObject pausedialouge;
	public GameObject completeimg;
	public GameObject failimg;
	public GameObject[] vehicles;
    int car;
    bool isBoost, isBoostComp;
    public Image Boostimage;
    public GameObject connectinternetdialouge;
    public GameObject watchvideoBoostImage;
    /// <summary>
    /// Boost state: 1 means the next press boosts without an ad, 2 means the next press needs a
    /// ready rewarded video, and 3 means no further boosts.
    /// </summary>
    int timeslot = 1;
    public Text watchvideocount;
    public Image parkingimage;
    // Use this for initialization
    void Awake ()
	{
        // SelectedBus is 1-based: a stored 2 activates vehicles[1]. A missing key reads 0, which
        // gives index -1.
        car = PlayerPrefs.GetInt ("SelectedBus");
        vehicles [car - 1].SetActive (true);
        FindObjectOfType<VehicleCameraController> ().target = vehicles [car - 1].transform;
        // The vehicle's first child becomes the camera's fixed position.
        FindObjectOfType<VehicleCameraController> ().targetFixedPosition = vehicles [car - 1].transform.GetChild (0);
        // Scheme 1 is the default. It shows GameButtons[7]; scheme 2 shows indices 0 and 1
        // instead. Any other value leaves these buttons as the scene set them.
        int ctrl = PlayerPrefs.GetInt ("Controls", 1);
        if (ctrl == 2) {
			GameButtons [0].SetActive (true);
			GameButtons [1].SetActive (true);
            GameButtons[7].SetActive(false);
        }
        if (ctrl == 1) {
            GameButtons[7].SetActive(true);
            GameButtons[0].SetActive(false);
            GameButtons[1].SetActive(false);
        }
        if (ctrl == 3)
        {
            GameButtons[0].SetActive(false);
            GameButtons[1].SetActive(false);
            GameButtons[7].SetActive(false);
            // Tilt is switched on here only, so a scheme change made in the pause menu takes
            // effect on the next scene load.
            FindObjectOfType<CarController>().inputs.istilt = true;
        }
    }
	void Start ()
	{
        isBoost = false;
        isBoostComp = true;
        isGameStarted = true;
		isGameComplete = false;
		currentTime = LevelTime;
	}
    /// <summary>
    /// Each boost doubles powerArray[1]. For example, 100 becomes 200 on the first press and 400
    /// after a finished ad on the second.
    /// </summary>
    public void watchvideotoboost()
    {
        if(timeslot==1)
        {
           FindObjectOfType<CarController>().engine.powerArray[1] =  FindObjectOfType<CarController>().engine.powerArray[1] * 2;
            isBoost = true;
            timeslot = 2;
            watchvideocount.text = "0";
        }
        else if(timeslot==2 && Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
            // The button is disabled as soon as the ad starts, whatever the ad's result, and
            // timeslot 3 makes later calls do nothing.
            Boostimage.GetComponent<Button>().enabled = false;
            timeslot = 3;
            isBoostComp = true;
        }

    }

    /// <summary>
    /// Only a Finished result grants the boost. A skipped or failed ad gives nothing and cannot be
    /// retried.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                FindObjectOfType<CarController>().engine.powerArray[1] = FindObjectOfType<CarController>().engine.powerArray[1] * 2;
                isBoost = true;
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }
    public void HideGameButtons ()
	{
		foreach (GameObject g in GameButtons) {
			g.SetActive (false);
		}
	}
	public void ShowGameButtons ()
	{
		foreach (GameObject g in GameButtons) {
			g.SetActive (true);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
        // Saves the fixed time since startup to the "Time" pref on every frame.
        PlayerPrefs.SetFloat("Time", Time.fixedTime);
        // Besides the pause flag, a timeScale of 0 makes deltaTime 0, which also freezes the
        // countdown.
        if (isGameStarted && currentTime > 0 && !PauseMenuScript.isGamePaused) {
            currentTime -= Time.deltaTime;
			TimeText.text = ToMinuteSeconds (currentTime);
		} else {
			// currentTime can end slightly below zero (for example -0.01). The two
			// StuntFinalPosition flags are cleared before the fail sequence starts.
			if (isGameStarted && !isGameComplete && currentTime <= 0 && !PauseMenuScript.isGamePaused) {
				StuntFinalPosition.iscomp = false;
				StuntFinalPosition.isparking = false;
				ShowGameOver ();
			}
		}
	}
	public void ShowGameOver ()
	{
		isGameStarted = false;
		isGameComplete = true;
		HideGameButtons ();
		GameObject.Find ("GPSound").GetComponent<AudioSource> ().Stop ();
		GameObject.Find ("LevelFailsound").GetComponent<AudioSource> ().Play ();
        // Making the rigidbody kinematic stops physics from moving the vehicle any further.
        vehicles[car - 1].GetComponent<Rigidbody> ().isKinematic = true;
		failimg.SetActive (true);
        // Invoke runs on scaled game time, so the dialog appears 2 + 1.7 = 3.7 s later unless time
        // is paused.
        Invoke("ShowAdFail", 2f);
    }
	
	public void ShowGameComplete ()
	{
		int TotalLevels = PlayerPrefs.GetInt ("totalLevels", 1);
		int CurrentLevel = PlayerPrefs.GetInt ("CurrentLevel", 1);
       
        int Money = PlayerPrefs.GetInt("UserCash");
		// The reward scales with the level: level 3 pays 1500.
		Money += 500 * CurrentLevel;
       
        StarClass.SetStars(CurrentLevel, currentTime, star1, star2, star3);
        RewardText.text = (500 * CurrentLevel) + "";
        PlayerPrefs.SetInt("UserCash", Money);
       
		// Only clearing the highest unlocked level unlocks another. With totalLevels 5, clearing
		// level 5 stores 6, while replaying level 3 changes nothing. The limit is 30 levels.
		if (CurrentLevel == TotalLevels && TotalLevels < 30) {
			TotalLevels++;
            PlayerPrefs.SetInt ("totalLevels", TotalLevels);
		}
        // isGameStarted stays true, so the countdown keeps running, but isGameComplete blocks the
        // timeout branch.
        isGameComplete = true;
        HideGameButtons ();
		GameObject.Find ("GPSound").GetComponent<AudioSource> ().Stop ();
		GameObject.Find ("LevelCompleteSound").GetComponent<AudioSource> ().Play ();
        vehicles[car - 1].GetComponent<Rigidbody> ().isKinematic = true;
		completeimg.SetActive (true);
        Invoke("ShowAdComplete", 2f);
    }
	void ShowAdComplete(){
			completeimg.SetActive (false);
			Invoke ("completeDialouge", 1.7f);
			FindObjectOfType<AdsCalling> ().ShowInterstialAd ();
	}
	void ShowAdFail(){
		failimg.SetActive (false);
			Invoke("failDialouge",1.7f);
		FindObjectOfType<AdsCalling> ().ShowInterstialAd ();
	}
	private void completeDialouge(){
		GameCompleteDialog.SetActive(true);
	}
	private void failDialouge(){
		GameFailDialog.SetActive(true);
	}
	/// <summary>
	/// The float is cast to int before dividing, so 75.6 gives "1 : 15" and 65 gives "1 : 05", with
	/// a zero padded onto the seconds.
	/// </summary>
	string ToMinuteSeconds (float time)
	{
		int minutes = (int)time / 60;
		int seconds = (int)time % 60;
		
		if (seconds < 10) {
			return (minutes + " : " + "0" + seconds);
		} else {
			return (minutes + " : " + seconds);
		}
		
	}
	/// <summary>
	/// Pauses by setting timeScale to 0. The persisted AdCallNo counter shows an ad on counts 0, 2,
	/// 4 and so on. A rewarded-placement-independent ad is used if ready, otherwise AdsCalling's
	/// interstitial.
	/// </summary>
	public void pausebuttonclicked(){
		pausedialouge.SetActive (true);
		Time.timeScale = 0;
		int count = PlayerPrefs.GetInt ("AdCallNo", 0);
		if (count % 2 == 0) {
			print ("Call to unity ad");
			if (Advertisement.IsReady()) {
				Advertisement.Show ();
			} else {
				FindObjectOfType<AdsCalling> ().ShowInterstialAd ();

			}
		}
		count++;
		PlayerPrefs.SetInt ("AdCallNo", count);

	}
}
