/*
 * Level-selection screen. It marks the first totalLevels of 30 levels as unlocked, shows their
 * saved stars, and starts the gameplay scene with the chosen level stored in CurrentLevel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelectionScript : MonoBehaviour
{
	public GameObject[] locks;
	public GameObject[] levelimages;
	int selectedLevel;
	public GameObject playbutton;
	public GameObject[] Stars;
	int currentlevel;
	// Use this for initialization
	void Start ()
	{
		Time.timeScale = 1;
		// The inspector array is replaced by the first 30 children of "Levels Locks", so that
		// object needs at least 30 children.
		locks = new GameObject[30];
		int totalLevels = PlayerPrefs.GetInt ("totalLevels", 1);
		selectedLevel = totalLevels - 1;
		// Pre-selects the highest unlocked level. For example, totalLevels 4 stores CurrentLevel
		// 4.
		PlayerPrefs.SetInt ("CurrentLevel", selectedLevel + 1);
		GameObject l = GameObject.Find ("Levels Locks");
		for (int i = 0; i < 30; i++) {
			locks [i] = l.transform.GetChild (i).gameObject;
		}
		for (int i = 0; i < totalLevels; i++) {
			// Level i+1's star count turns on that many leading children of Stars[i]. A count of 2
			// turns on children 0 and 1.
			int ns = PlayerPrefs.GetInt ("level" + (i + 1) + "stars");
			for (int j = 0; j < ns; j++) {
				Stars [i].transform.GetChild (j).gameObject.SetActive (true);
			}

		}
        for (int i = 0; i < 30; i++) {
			locks [i].SetActive (true);
		}
		
		// With totalLevels 4, locks 0 to 3 are hidden and locks 4 to 29 stay shown.
		for (int i = 0; i < totalLevels; i++) {
			locks [i].SetActive (false);
		}
		

	}

	public void LevelButtonClicked (int level)
	{
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		// Buttons pass a zero-based index, which is stored 1-based.
		PlayerPrefs.SetInt ("CurrentLevel", level + 1);
        currentlevel = PlayerPrefs.GetInt("CurrentLevel");
		playbuttonclicked ();
    }
    public void playbuttonclicked()
    {
        GameObject.Find("Loading").GetComponent<Image>().enabled = true;
        Invoke("ShowAD", 0);
    }
	void loadGame(){
		// Always the same scene. GameplayScript reads the level from CurrentLevel.
		Application.LoadLevel ("Level1");
       

    }
	/// <summary>
	/// Queues loadGame before showing the interstitial.
	/// </summary>
	void ShowAD(){
		Invoke ("loadGame", 0f);
		FindObjectOfType<AdsCalling> ().ShowInterstialAd ();
     }
	public void SelectButtonClicked(){
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
	}
	// Update is called once per frame
	void Update ()
	{
		
	}

	public void BackButtonClicked ()
	{
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		Application.LoadLevel ("MainMenu");
	}
}
