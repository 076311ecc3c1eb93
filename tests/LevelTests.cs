/*
 * Plays into a level and checks the gameplay screen: which level and bus objects are shown, the
 * control scheme, the timer and its failure, finishing and its rewards, boost, pause and the
 * dialogs' buttons, and where the cameras end up. Most tests start from IntoLevel, whose trailing
 * space lets further steps be appended directly.
 */
using EVP;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Player;

public class LevelTests
{
    /// <summary>
    /// Element 1 of the bus's powerArray; the boost test expects 200 after the free boost and 400
    /// after the ad-backed one.
    /// </summary>
    static float Power => Find<CarController>().engine.powerArray[1];

    [Fact]
    public void LevelStartShowsTheCurrentLevelAndMovesTheBuses()
    {
        Play("Play Select Level3", "totalLevels=3");
        Assert.True(Shown("Level3"));
        Assert.False(Shown("Level1") || Shown("Level2"));
        Assert.Equal(200, GameObject.Find("Cars").transform.position.x);
        Assert.True(Find<VehicleCameraController>().enabled);
    }

    [Fact]
    public void TestingModeShowsTheTestingLevel()
    {
        Play("Play Select Level1");
        var scenes = Find<SceneManagetScript>();
        // The testing fields are set after the scene has started, so Start is called again to
        // apply them; level 5 is then shown in place of level 1.
        scenes.TestingMood = true;
        scenes.TestingLevelNo = 5;
        scenes.Call("Start");
        Assert.True(Shown("Level5"));
        Assert.False(Shown("Level1"));
    }

    [Theory]
    [InlineData(null, "SteeringWheel", "steeringTick")]
    [InlineData("Controls=2", "LeftButton", "buttonsTick")]
    [InlineData("Controls=3", null, "TiltTick")]
    public void SelectedBusAndSavedControlsAreShown(string controls, string shown, string tick)
    {
        // Player.Play parses every pref it is given, so a null controls value is swapped for a
        // harmless UserCash=0; Bus3Status=1 makes the bus reached by two Right taps owned.
        Play("Play Right Right Select Level1", "Bus3Status=1", controls ?? "UserCash=0");
        Assert.True(Shown("Bus3"));
        Assert.Equal("Bus3", Find<VehicleCameraController>().target.gameObject.name);
        // Tilt (Controls=3) shows neither the wheel nor the buttons, and without a Controls pref
        // the steering wheel is shown.
        Assert.Equal(shown != null, Shown("SteeringWheel") || Shown("LeftButton"));
        if (shown != null) Assert.True(Shown(shown));
        Assert.Equal(controls == "Controls=3", Find<CarController>().inputs.istilt);
        Game.Step("Ok");
        Game.Step("Pause");
        Assert.True(Shown(tick));
    }

    [Fact]
    public void ObjectiveOkShowsTheGameButtons()
    {
        Play("Play Select Level1");
        Assert.False(Shown("Pause"));
        Game.Step("Ok");
        Assert.True(Shown("Pause") && Shown("Boost"));
        Assert.False(Shown("ObjectiveDialog"));
        Assert.True(GameplayScript.isGameStarted);
    }

    [Fact]
    public void TimerCountsDownAndFailsAtZero()
    {
        Play(IntoLevel + "wait:20");
        // Twenty seconds after Ok the timer reads 0 : 39, and sixty seconds bring up the fail
        // image.
        Assert.Equal("0 : 39", Find<GameplayScript>().TimeText.text);
        Play(IntoLevel + "wait:60");
        Assert.True(Shown("failimg"));
        Assert.True(GameObject.Find("LevelFailsound").GetComponent<AudioSource>().isPlaying);
        Assert.False(GameObject.Find("GPSound").GetComponent<AudioSource>().isPlaying);
        // On failure the bus's Rigidbody becomes kinematic, and the fail dialog appears only after
        // a further four seconds.
        Assert.True(Find<CarController>().GetComponent<Rigidbody>().isKinematic);
        Game.Step("wait:4");
        Assert.True(Shown("GameFailDialog"));
    }

    [Fact]
    public void FinishCompletesTheLevel()
    {
        // From 100 cash the 500 reward gives 600; two stars are saved for level 1 and totalLevels
        // rises to 2.
        string log = Play(IntoLevel + "wait:20 touch:Finish wait:4", "UserCash=100");
        Assert.Equal(600, Pref("UserCash"));
        Assert.Equal(2, Pref("level1stars"));
        Assert.Equal(2, Pref("totalLevels"));
        Assert.Contains("RewardText \"500\"", log);
        Assert.Contains("AdMob: interstitial shown", log);
        Assert.True(Shown("GameCompleteDialog") && Shown("Star2") && !Shown("Star3"));
    }

    [Theory]
    [InlineData(2, true)]
    [InlineData(1, false)]
    public void ObstacleFailsOnlyInParkingMode(int mode, bool fails)
    {
        // SelectedMode 2 ends the run on an obstacle, while in mode 1 the game goes on and Pause
        // stays shown.
        Play(IntoLevel + "touch:Obstacle wait:4", "SelectedMode=" + mode);
        Assert.Equal(fails, Shown("GameFailDialog"));
        Assert.Equal(!fails, Shown("Pause"));
    }

    [Fact]
    public void BoostIsFreeOnceThenGoesThroughAnAd()
    {
        Play(IntoLevel + "Boost");
        Assert.Equal(200, Power);
        Assert.Equal("0", Find<GameplayScript>().watchvideocount.text);
        // The second boost plays a rewarded video, after which the Boost button is gone, so the
        // third tap finds nothing.
        string log = Play(IntoLevel + "Boost Boost Boost");
        Assert.Contains("Unity Ads: rewardedVideo shown", log);
        Assert.Contains("Tap Boost: nothing to tap", log);
        Assert.Equal(400, Power);
    }

    [Fact]
    public void PauseStopsTimeAndShowsAnAdEveryOtherPause()
    {
        string log = Play(IntoLevel + "Pause");
        Assert.True(Shown("PauseDialog"));
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("Unity Ads: video shown", log);
        string text = Find<GameplayScript>().TimeText.text;
        Game.Step("wait:3");
        Assert.Equal(text, Find<GameplayScript>().TimeText.text);
        Game.Step("Resume");
        Assert.False(Shown("PauseDialog"));
        Assert.Equal(1, Time.timeScale);
        // With AdCallNo=1 already saved, the first pause shows no ad, which is the other half of
        // the alternation.
        Assert.DoesNotContain("Unity Ads", Play(IntoLevel + "Pause", "AdCallNo=1"));
    }

    [Fact]
    public void PauseOptionsSwitchAndSaveTheControls()
    {
        Play(IntoLevel + "Pause ButtonsOption");
        Assert.Equal(2, Pref("Controls"));
        Assert.True(Shown("LeftButton") && Shown("buttonsTick"));
        Assert.False(Shown("SteeringWheel"));
        Game.Step("TiltOption");
        Assert.Equal(3, Pref("Controls"));
        Assert.False(Shown("LeftButton") || Shown("SteeringWheel"));
        Game.Step("SteeringOption");
        Assert.Equal(1, Pref("Controls"));
        Assert.True(Shown("SteeringWheel") && Shown("steeringTick"));
    }

    [Theory]
    [InlineData("Restart", "Level1")]
    [InlineData("Home", "MainMenu")]
    public void PauseRestartAndHomeLoadTheirScenes(string button, string scene)
    {
        string log = Play(IntoLevel + "Pause " + button);
        // Cutting at the first "Scene " (capitalised, unlike "Loaded scene") keeps only the log
        // part, so the scene load must be the last thing logged.
        Assert.EndsWith("Loaded scene " + scene, log.Substring(0, log.IndexOf("Scene ")).Trim());
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void CompleteDialogNextHomeAndVideo()
    {
        Play(IntoLevel + "touch:Finish wait:4 WatchVideo");
        // Watching the video after finishing shows 1000 in RewardText, and the saved cash is
        // expected to be 1500.
        Assert.Equal(1500, Pref("UserCash"));
        Assert.Equal("1000", Find<GameplayScript>().RewardText.text);
        Game.Step("Next");
        Assert.Equal(2, Pref("CurrentLevel"));
        Assert.True(Shown("Level2"));
        Play(IntoLevel + "touch:Finish wait:4 Home");
        Assert.True(Shown("MainMenuButtons"));
    }

    [Fact]
    public void AfterTheLastLevelNextGoesHomeAndAllLevelsStayOpen()
    {
        // On the last level Next returns to the main menu; totalLevels and CurrentLevel stay at
        // 30, level 30 gets three stars and level 29 keeps its saved one.
        Play("Play Select Level30 Ok touch:Finish wait:4 Next", "totalLevels=30", "level29stars=1");
        Assert.True(Shown("MainMenuButtons"));
        Game.Step("Play");
        Game.Step("Select");
        Assert.Equal(30, Pref("totalLevels"));
        Assert.Equal(30, Pref("CurrentLevel"));
        Assert.False(Locked(30));
        Assert.Equal(3, StarsLit(30));
        Assert.Equal(1, StarsLit(29));
    }

    [Theory]
    [InlineData("Restart", "Level1")]
    [InlineData("Home", "MainMenu")]
    public void FailDialogRestartAndHome(string button, string scene)
    {
        Play(IntoLevel + "touch:Obstacle wait:4 " + button, "SelectedMode=2");
        Assert.Equal(scene, PlayerLoop.scenes[Application.loadedLevel].name);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void CamerasFollowTheBus()
    {
        Play(IntoLevel + "wait:3");
        var bus = Find<CarController>().transform;
        var camera = Find<VehicleCameraController>().transform;
        // The stub camera copies its fixed-position transform each LateUpdate; the test expects
        // that point to match the bus's first child on x.
        Assert.Equal(bus.GetChild(0).position.x, camera.position.x, 0.01);
        Assert.Equal(90, camera.eulerAngles.y, 0.5);
        var follow = GameObject.Find("FollowCamera").transform;
        Assert.Equal(-10, follow.position.x, 0.1);
        Assert.Equal(5, follow.position.y, 0.1);
        Assert.Equal(90, follow.eulerAngles.y, 0.5);
    }
}
