/*
 * Hides every level in levels and activates just the one picked by the saved CurrentLevel value or
 * the testing override, then moves Cars to that level's spawn point and enables a
 * VehicleCameraController.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Vehicles.Car;

public class SceneManagetScript : MonoBehaviour {

    public bool TestingMood;
    public int TestingLevelNo;

    public GameObject[] levels;
    public GameObject[] CarsPos;
    public GameObject Cars;
    private int levelNo;

    private void Start () {

        foreach (GameObject level in levels)
        {
            level.SetActive(false);
        }

        levelNo = PlayerPrefs.GetInt("CurrentLevel", 1);

        if (TestingMood)
        {
            levelNo = TestingLevelNo;
        }

        // Level numbers start at 1 and PlayerPrefs defaults to 1, so level 1 uses index 0 here and
        // in CarsPos; both arrays must list levels in the same order.
        levels[levelNo - 1].SetActive(true);

        carposFunc();
	}

    public void carposFunc()
    {
        Cars.transform.position = CarsPos[levelNo - 1].transform.position;
        Cars.transform.rotation = CarsPos[levelNo - 1].transform.rotation;
        FindObjectOfType<EVP.VehicleCameraController>().enabled = true;
    }
}
