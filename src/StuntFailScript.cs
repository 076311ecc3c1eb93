/*
 * Sits on a level's obstacles. When the player's bus hits one during a running game that is not yet
 * complete, the level fails. ObjectiveDialogScript removes these in stunt mode.
 */
using UnityEngine;

public class StuntFailScript : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<CarController>() && GameplayScript.isGameStarted && !GameplayScript.isGameComplete)
        {
            FindObjectOfType<GameplayScript>().ShowGameOver();
        }
    }
}
