/*
 * Drives the level-complete screen. Start lights one star object per star saved for the current
 * level. The next button advances the saved level and reloads the gameplay scene up to level 30,
 * and the home button returns to the main menu. A finished rewarded video adds a level-scaled
 * bonus to the saved cash and shows it on the gameplay reward text.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class GameCompleteScript : MonoBehaviour
{

    public GameObject[] stars;
    /// <summary>
    /// Static copy of the saved level, which HandleShowResult reads when the ad callback arrives.
    /// </summary>
    public static int currentLevel;
    // Use this for initialization
    void Start()
    {
        currentLevel = PlayerPrefs.GetInt("CurrentLevel");
        int noOfStars = PlayerPrefs.GetInt("level" + currentLevel + "stars");
        // stars needs at least as many entries as the saved count, which is 0 when the key is
        // missing.
        for (int i = 0; i < noOfStars; i++)
        {
            stars[i].SetActive(true);
        }
    }
    public void NextButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        Time.timeScale = 1;
        int level = PlayerPrefs.GetInt("CurrentLevel");
        level++;
        PlayerPrefs.SetInt("CurrentLevel", level);
        // E.g. finishing level 29 saves 30 and reloads this scene, while finishing level 30 saves
        // 31 and goes to the main menu.
        if (level <= 30)
        {
            Application.LoadLevel(Application.loadedLevel);
        }
        else
        {

            Application.LoadLevel("MainMenu");
        }
    }

    public void HomeButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        Time.timeScale = 1;
        Application.LoadLevel("MainMenu");
    }

    public void WatchVideoToDouble()
    {
        if(Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult};
            Advertisement.Show("rewardedVideo", options);
        }
    }

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                int cash = PlayerPrefs.GetInt("UserCash");
                // At level 3 this adds 3000 and shows 3000.
                cash += 500 * currentLevel * 2;
                FindObjectOfType<GameplayScript>().RewardText.text = (500 * currentLevel * 2)+string.Empty;
                PlayerPrefs.SetInt("UserCash",cash);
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
