/*
 * Checks the stars StarClass.SetStars saves for level 4 from the time left against thresholds 10,
 * 30 and 45.
 */
using UnityEngine;
using Xunit;

public class StarClassTests
{
    [Theory]
    [InlineData(45, 3)]
    [InlineData(44, 2)]
    [InlineData(10, 1)]
    [InlineData(9, 0)]
    public void StarsFollowTheTimeLeft(float timeLeft, int stars)
    {
        StarClass.SetStars(4, timeLeft, 10, 30, 45);
        Assert.Equal(stars, PlayerPrefs.GetInt("level4stars", -1));
    }
}
