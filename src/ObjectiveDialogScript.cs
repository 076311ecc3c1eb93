/*
 * Objective dialog. Its OK handler resumes time, shows the gameplay buttons and marks the game
 * started so GameplayScript's countdown runs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ObjectiveDialogScript : MonoBehaviour {
	public GameObject ObjectiveDialog;
	// Use this for initialization
	void Start () {
		
	}
	
	public void ShowObjectiveDialog() {
		ObjectiveDialog.SetActive (true);
	}

	public void HideObjectiveDialog() {
		ObjectiveDialog.SetActive (false);
	}
	public void OkButtonClicked(){
		Time.timeScale = 1;
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play();
		FindObjectOfType<GameplayScript> ().ShowGameButtons ();
		int mode = PlayerPrefs.GetInt ("SelectedMode");
        if (mode == 1)
        {
            print("heelooooo");
            // In mode 1 (stunt), every StuntFailScript component is removed. Destroy on a
            // component keeps its GameObject.
            StuntFailScript[] failTriggers = FindObjectsOfType<StuntFailScript>();
            foreach (StuntFailScript g in failTriggers)
            {
                Destroy(g);
            }
        }
		GameplayScript.isGameStarted = true;
		HideObjectiveDialog ();
	}
}
