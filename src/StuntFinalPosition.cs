/*
 * Sits on a level's finish point. When the player's bus enters it during a running game that is not
 * yet complete, it marks the level done and shows the level-complete sequence once.
 */
using UnityEngine;

public class StuntFinalPosition : MonoBehaviour
{
    public static bool iscomp, isparking;

    void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<CarController>() && GameplayScript.isGameStarted && !GameplayScript.isGameComplete)
        {
            iscomp = true;
            isparking = true;
            FindObjectOfType<GameplayScript>().ShowGameComplete();
        }
    }
}
