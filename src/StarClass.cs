/*
 * Saves the stars earned for a level under "level" + level + "stars", the key the complete dialog
 * and the level screen read: 3 when the time left reaches star3, else 2 when it reaches star2, else
 * 1 when it reaches star1, else 0.
 */
using UnityEngine;

public class StarClass
{
    public static void SetStars(int level, float timeLeft, float star1, float star2, float star3)
    {
        int stars = 0;
        if (timeLeft >= star3)
        {
            stars = 3;
        }
        else if (timeLeft >= star2)
        {
            stars = 2;
        }
        else if (timeLeft >= star1)
        {
            stars = 1;
        }
        PlayerPrefs.SetInt("level" + level + "stars", stars);
    }
}
