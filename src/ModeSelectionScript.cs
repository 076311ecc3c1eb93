/*
 * Mode menu. Stunt stores SelectedMode 1 and parking stores 2; both load the level-selection
 * scene. ObjectiveDialogScript later reads this value. Back returns to the main menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class ModeSelectionScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void StuntMode() {
		PlayerPrefs.SetInt ("SelectedMode", 1);
		Application.LoadLevel ("LevelSelection");
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
	}
	public void ParkingMode() {
		PlayerPrefs.SetInt ("SelectedMode", 2);
		Application.LoadLevel ("LevelSelection");
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();

	}
	public void backbuttonclicked() {
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		Application.LoadLevel ("MainMenu");
	}
}
