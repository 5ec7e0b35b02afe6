/*
 * Plays each job of the game through Program.Run, checking screen texts, the score file, scene
 * changes and the scripts' statics. The static constructor points persistentDataPath at a new temp
 * folder and registers the scenes once. Each test's constructor deletes the score file, resets
 * statics earlier tests may change, makes ads ready and loads the menu, whose Start waits for the
 * first frame. Engine and game state are static and shared, so tests run one at a time. Run fails
 * a test as soon as a command does not fit the running scene.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job of the game played through the example's scenes, from a fresh score folder.
/// </summary>
public class JobTests
{
    private static readonly string Folder = Directory.CreateTempSubdirectory().FullName;

    static JobTests()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Folder);
        Program.RegisterScenes();
    }

    public JobTests()
    {
        // File.Delete does nothing when the file is absent, so a test that never saved starts the
        // same way.
        File.Delete(DirPath.FILE_PATH);
        PlayerManager.BestScore = 0;
        PlayerData.Reset();
        AdsManager.AdName = string.Empty;
        Advertisement.SetReady(true);
        Engine.Load(0);
    }

    private static PlayerManager Manager => Object.FindObjectOfType<PlayerManager>();

    private static void Run(params string[] commands)
    {
        foreach (var command in commands) Assert.DoesNotContain("does not fit", Program.Run(command));
    }

    private static List<float> Rings()
    {
        // Z is rounded to one decimal and duplicates are dropped, so obstacles of one ring at the
        // same depth count once; the list is sorted from the lowest z.
        return Program.Obstacles().Select(o => (float)Math.Round(o.transform.position.z, 1)).Distinct()
            .OrderBy(z => z).ToList();
    }

    /// <summary>
    /// With no file the best stays at the 3 set below and the file then holds 0; with 12.5, a
    /// newline and 99, only the first line counts; text that is no number leaves 3 and the file
    /// unchanged.
    /// </summary>
    [Theory]
    [InlineData(null, 3f)]
    [InlineData("12.5\n99", 12.5f)]
    [InlineData("twelve", 3f)]
    public void MenuStartReadsBestScoreFromFirstLineOfScoreFile(string content, float best)
    {
        PlayerManager.BestScore = 3;
        if (content != null) File.WriteAllText(DirPath.FILE_PATH, content);

        // The file is written after the constructor's Awake, so this one frame, with the first
        // Start, is what reads it.
        Run("wait 0.02");

        Assert.Equal(best, PlayerManager.BestScore);
        Assert.Equal(content ?? "0", File.ReadAllText(DirPath.FILE_PATH));
    }

    [Fact]
    public void PlayButtonLoadsTheGame()
    {
        Run("play");

        Assert.Equal(1, Engine.ActiveScene);
    }

    [Fact]
    public void ShareButtonOpensTheStorePage()
    {
        Run("share");

        Assert.StartsWith("market://details?id=", Application.OpenedURL);
    }

    [Fact]
    public void MenuTubeSpinsEveryFrame()
    {
        PlayerManager.Die = true;

        Run("wait 0.1");

        Assert.Equal(10, Program.Angle(Object.FindObjectOfType<RollTube>().transform), 3);
    }

    [Fact]
    public void GameOpensPausedWithArrowsAndBestUntilTheFirstTouch()
    {
        PlayerManager.BestScore = 7;
        Run("play", "wait 1", "background", "foreground");

        Assert.True(PlayerManager.Pause);
        Assert.True(Manager.Arrows);
        Assert.Equal("Best: 7", Manager.BestScoreText.text);

        Run("tap");

        Assert.False(Manager.Arrows);
        Assert.True(PlayerManager.isPlaying);
    }

    [Fact]
    public void ScoreGrowsEachFixedStepWithTextSliderAndBest()
    {
        // wait 1 is 50 frames, and 2.5 over them is 0.05 a step; while playing the best follows
        // the score.
        Run("play", "tap", "wait 1");

        Assert.Equal(2.5f, PlayerManager.Score, 3);
        Assert.Equal("2", Manager.ScoreText.text);
        Assert.Equal(PlayerManager.Score, Manager.ScoreSlider.value);
        Assert.Equal(PlayerManager.Score, PlayerManager.BestScore);
        Assert.Equal("Best: 2", Manager.BestScoreText.text);
    }

    [Fact]
    public void LevelTargetTriplesWithAColourUnlikeTheLastAndFasterObstacles()
    {
        Run("play", "tap");
        var camera = Object.FindObjectOfType<Camera>();

        // Targets 15, 45 and so on up to 15 × 3^11 give twelve levels: setting the score to each
        // and playing one frame must show three times it as the next target and slider top, change
        // the colour and keep Speed at -0.58 or lower.
        for (var target = 15; target < 15 * 531441; target *= 3)
        {
            var colour = camera.backgroundColor;
            PlayerManager.Score = target;
            Run("wait 0.02");

            Assert.Equal((target * 3).ToString(), Manager.LevelScoreText.text);
            Assert.Equal(target * 3, Manager.ScoreSlider.maxValue);
            Assert.NotEqual(colour, camera.backgroundColor);
            Assert.True(ObstacleMovement.Speed <= -0.58f + 1e-4f);
        }

        var speed = ObstacleMovement.Speed;
        Run("wait 1");
        Assert.Equal(speed, ObstacleMovement.Speed);
    }

    [Fact]
    public void RingsComeAtThePlayerAndOneRingPastMinusFiveGivesOneNewRingAt55()
    {
        Run("play", "tap");

        Assert.Equal(new List<float> { 20, 30, 40, 50 }, Rings());
        Assert.All(Program.Obstacles(), o => Assert.Equal("Obstacle(Clone)", o.name));

        // 25 frames move each ring 10 closer, 0.4 a frame.
        Run("wait 0.5");
        Assert.Equal(new List<float> { 10, 20, 30, 40 }, Rings());

        // Forty more frames take the ring that was at 10 past -5; it is gone, and a single new
        // ring near 55 keeps the count at four.
        Run("wait 0.8");
        var rings = Rings();
        Assert.Equal(4, rings.Count);
        Assert.InRange(rings[0], -5, 5);
        Assert.InRange(rings[3], 54, 55);
    }

    [Fact]
    public void SwipeTurnsTheTubeByAThirdOnlyWhilePlaying()
    {
        Run("play", "tap", "swipe 30");
        var tube = Object.FindObjectOfType<TubeMovement>().transform;
        Assert.Equal(10, Program.Angle(tube), 3);

        Run("pause", "swipe 30", "pause", "hit", "swipe 30");

        Assert.Equal(10, Program.Angle(tube), 3);
    }

    [Fact]
    public void PauseButtonTogglesAndBackgroundPausesUntilForeground()
    {
        Run("play", "tap", "pause", "wait 1");
        Assert.True(PlayerManager.Pause);
        Assert.Equal(0, PlayerManager.Score);

        Run("pause", "background");
        Assert.True(PlayerManager.Pause);

        Run("foreground");
        Assert.True(PlayerManager.isPlaying);
    }

    [Fact]
    public void HitSavesBestExplodesShowsMaskAndReloadsTheGameAfterThreeSeconds()
    {
        // With 2.5 points the hit destroys the player, shows the mask but not the continue panel,
        // and leaves an Explosion(Clone) in the scene.
        Run("play", "tap", "wait 1", "hit", "wait 1");
        var manager = Manager;

        Assert.Equal(2.5f, PlayerManager.Score, 3);
        Assert.Equal(PlayerManager.BestScore.ToString(), File.ReadAllText(DirPath.FILE_PATH));
        Assert.Contains(Engine.Objects, o => o.name == "Explosion(Clone)");
        Assert.False(manager.Player);
        Assert.True(manager.Mask.activeSelf);
        Assert.False(manager.ContinuePanel.activeSelf);

        // After 1 + 1.98 seconds the old scene is still there; the next frame, three seconds after
        // the hit, reloads the game scene, destroying the old manager and clearing Die.
        Run("wait 1.98");
        Assert.True(manager);

        Run("wait 0.02");
        Assert.False(manager);
        Assert.Equal(1, Engine.ActiveScene);
        Assert.False(PlayerManager.Die);
    }

    [Fact]
    public void ContinueOver50CarriesScoreAndTargetOverARewardedAdOnceARun()
    {
        // 21 seconds give over 50 points, so the hit shows the continue panel, and continue loads
        // the ad scene with a rewarded ad.
        Run("play", "tap", "wait 21", "hit", "continue");
        Assert.Equal(2, Engine.ActiveScene);
        Assert.True(AdsManager.IsReward);

        // The finished ad returns to the game one frame later with score 52 and the next target
        // 135.
        Run("wait 0.02");
        Assert.Equal(1, Engine.ActiveScene);
        Assert.Equal(52, PlayerManager.Score);
        Assert.Equal("135", Manager.LevelScoreText.text);

        Run("tap", "wait 1", "hit");

        Assert.False(Manager.ContinuePanel.activeSelf);
    }

    [Fact]
    public void EverySeventhGameOverShowsThePlainAdThenReturnsToTheGame()
    {
        Run("play");
        // Six game overs, each followed by 3 seconds, reload the game; the seventh goes to the
        // plain ad instead.
        for (var i = 0; i < 6; i++)
        {
            Run("tap", "hit", "wait 3");
            Assert.Equal(1, Engine.ActiveScene);
        }

        Run("tap", "hit", "wait 3");
        Assert.Equal(2, Engine.ActiveScene);
        Assert.False(AdsManager.IsReward);

        Run("wait 0.02");
        Assert.Equal(1, Engine.ActiveScene);
    }

    [Fact]
    public void AdSceneShowsTheAdOnceReadyAndGivesUpAfterAboutElevenSecondsWhenNoAdGetsReady()
    {
        Run("wait 0.02");
        Advertisement.SetReady(false);
        Engine.Load(2);

        // With no ad ready the scene waits. Once an ad is ready it shows within a second and
        // returns to the game; with none ready, the scene gives up between 10.9 and 11.1 seconds.
        Run("wait 3");
        Assert.Equal(2, Engine.ActiveScene);

        Advertisement.SetReady(true);
        Run("wait 1");
        Assert.Equal(1, Engine.ActiveScene);

        Advertisement.SetReady(false);
        Engine.Load(2);

        Run("wait 10.9");
        Assert.Equal(2, Engine.ActiveScene);

        Run("wait 0.2");
        Assert.Equal(1, Engine.ActiveScene);
    }

    [Fact]
    public void QuitSavesTheBestScore()
    {
        Run("play", "tap", "wait 1");

        Engine.Broadcast("OnApplicationQuit");

        Assert.Equal(PlayerManager.BestScore.ToString(), File.ReadAllText(DirPath.FILE_PATH));
    }
}
