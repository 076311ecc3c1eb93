/*
 * Drives the level selection screen through Player.Play and checks which levels are locked, how
 * many stars each shows, the saved CurrentLevel and SelectedMode prefs, and which scene each
 * button loads.
 */
using UnityEngine;
using Xunit;
using static Player;

public class LevelSelectionTests
{
    [Fact]
    public void OpeningUnlocksPlayedLevelsWithTheirStars()
    {
        // With totalLevels=3 the first three locks are hidden and CurrentLevel is saved as 3;
        // level 3 has no stars pref, so none of its stars are lit.
        Play("Play Select", "totalLevels=3", "level1stars=2", "level2stars=3");
        Assert.False(Locked(1) || Locked(2) || Locked(3));
        Assert.True(Locked(4) && Locked(30));
        Assert.Equal(new[] { 2, 3, 0 }, new[] { StarsLit(1), StarsLit(2), StarsLit(3) });
        Assert.Equal(3, Pref("CurrentLevel"));
    }

    [Fact]
    public void PickingALevelShowsAnAdThenLoadsIt()
    {
        string log = Play("Play Select Select Level2", "totalLevels=3");
        Assert.Equal(2, Pref("CurrentLevel"));
        // Carriage returns are removed so the ad line and the scene line match as one pair; scene
        // Level1 is loaded while the Level2 object is the one shown.
        Assert.Contains("AdMob: interstitial shown\nLoaded scene Level1", log.Replace("\r", ""));
        Assert.True(Shown("Level2") && !Shown("Level1"));
    }

    [Fact]
    public void LockedLevelCannotBePicked()
    {
        string log = Play("Play Select Level4", "totalLevels=3");
        Assert.Contains("Tap Level4: nothing to tap", log);
        Assert.Equal(3, Pref("CurrentLevel"));
        Game.Step("Back");
        Assert.True(Shown("MainMenuButtons"));
    }

    [Fact]
    public void ScrollListSavesTheLevelAndLoadsTheEnvironments()
    {
        string log = Play("Play Select List4");
        Assert.Equal(4, Pref("CurrentLevel"));
        Assert.Contains("Loaded scene Environment Selection", log);
        Play("Play Select ListBack");
        Assert.True(Shown("MainMenuButtons"));
    }

    [Theory]
    [InlineData("Stunt", 1)]
    [InlineData("Parking", 2)]
    public void ModeIsSavedAndTheLevelSelectionReloads(string mode, int saved)
    {
        Play("Play Select " + mode, "totalLevels=2");
        Assert.Equal(saved, Pref("SelectedMode"));
        Assert.Equal("LevelSelection", PlayerLoop.scenes[Application.loadedLevel].name);
        Game.Step("ModeBack");
        Assert.True(Shown("MainMenuButtons"));
    }
}
