// The host's part, which the engine plays on a device: it builds the three scenes in code, as loading
// them would (blank objects stand for the art), and turns typed commands into frames, touches,
// button clicks, collisions and application messages on the engine stand-in (stubs/UnityEngine).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    public static void Main()
    {
        // Engine.Load builds the scene and sends Awake and OnApplicationPause(false) but no Start;
        // this first frame runs each script's Start before the first status is printed.
        RegisterScenes();
        Engine.Load(0);
        Engine.Frame();
        Console.WriteLine(Status());

        string line;
        // Input ends at end of stream or at a line that trims to quit; every other line, blank
        // ones too, gets one reply.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Console.WriteLine(Run(line));
        }

        Engine.Broadcast("OnApplicationQuit");
        Console.WriteLine("quit");
    }

    /// <summary>
    /// Scenes by the build indexes the scripts use: 0 menu, 1 game, 2 ad.
    /// </summary>
    public static void RegisterScenes()
    {
        Engine.Register(0, () =>
        {
            new GameObject("Menu").AddComponent<MenuManager>();
            new GameObject("Tube").AddComponent<RollTube>();
        });
        Engine.Register(1, BuildGame);
        Engine.Register(2, () => new GameObject("Ads").AddComponent<Ads>());
    }

    private static void BuildGame()
    {
        new GameObject("Camera").AddComponent<Camera>();
        var player = new GameObject("Player");
        new GameObject("Tube").AddComponent<TubeMovement>().Player = player;

        // A prefab stays out of Engine.Objects, so it never runs and Obstacles() skips it; only
        // the generator's copies, named Obstacle(Clone), join the scene.
        var obstacle = new GameObject("Obstacle", true);
        obstacle.AddComponent<ObstacleMovement>();
        var generator = new GameObject("Obstacles").AddComponent<ObstaclesGenerator>();
        generator.ObstaclePrefabs = new List<GameObject> { obstacle };
        // tubeLength is not public, so reflection sets it; with 60 the tests expect rings at z 20
        // to 50 and new ones near 55.
        typeof(ObstaclesGenerator).GetField("tubeLength", BindingFlags.Instance | BindingFlags.NonPublic)
            .SetValue(generator, 60);

        var manager = new GameObject("PlayerManager").AddComponent<PlayerManager>();
        manager.ScoreText = new GameObject("ScoreText").AddComponent<Text>();
        manager.LevelScoreText = new GameObject("LevelScoreText").AddComponent<Text>();
        manager.BestScoreText = new GameObject("BestScoreText").AddComponent<Text>();
        manager.ScoreSlider = new GameObject("ScoreSlider").AddComponent<Slider>();
        manager.Arrows = new GameObject("Arrows").AddComponent<Image>();
        // Mask and ContinuePanel start hidden; continue fits only while the panel is shown.
        manager.Mask = new GameObject("Mask");
        manager.Mask.SetActive(false);
        manager.ContinuePanel = new GameObject("ContinuePanel");
        manager.ContinuePanel.SetActive(false);
        manager.ExplosionPrefab = new GameObject("Explosion", true);
        manager.Player = player;
    }

    /// <summary>
    /// Runs one command and returns what the screen then shows, or why the command does not fit.
    /// </summary>
    public static string Run(string line)
    {
        // Dropping empty entries makes repeated spaces harmless and leaves a blank line with no
        // words.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var menu = Object.FindObjectOfType<MenuManager>();
        var manager = Object.FindObjectOfType<PlayerManager>();
        float number = 0;
        var hasNumber = words.Length == 2
            && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out number);

        // The key is the lone word, or the first word plus " N" when the second parses as an
        // invariant-culture float; otherwise it is empty and matches no case. "wait 1" gives "wait
        // N", while "wait x" and "tap 2" get the default reply.
        switch (words.Length == 1 ? words[0] : hasNumber ? words[0] + " N" : string.Empty)
        {
            case "tap":
                Engine.Frame(new Touch());
                break;
            case "swipe N":
                Engine.Frame(new Touch { deltaPosition = new Vector2(number, 0) });
                break;
            case "wait N" when number >= 0:
                // wait 1 is 1 / 0.02 = 50 frames and wait 0 is none; a negative time fails the
                // guard and gets the default reply.
                for (var i = 0; i < Math.Round(number / Engine.FixedStep); i++) Engine.Frame();
                break;
            // Object's conversion to bool is false for null or destroyed, so play and share fit
            // only in the menu scene and the manager's commands only in the game scene.
            case "play" when menu:
                menu.OnPlayClick();
                // A load asked for by the click stays pending until the end of this frame; the new
                // scene's Start runs on the next one.
                Engine.Frame();
                break;
            case "share" when menu:
                menu.OnShareClick();
                Engine.Frame();
                break;
            case "pause" when manager:
                manager.OnPauseClick();
                Engine.Frame();
                break;
            case "restart" when manager:
                manager.OnRestartClick();
                Engine.Frame();
                break;
            case "continue" when manager && manager.ContinuePanel.activeSelf:
                manager.OnContinueClick();
                Engine.Frame();
                break;
            // The obstacle with z closest to 0 on either side gets OnCollisionEnter with an empty
            // Collision, sent to each of its components.
            case "hit" when manager && Obstacles().Any():
                Obstacles().OrderBy(o => Math.Abs(o.transform.position.z)).First()
                    .SendMessage("OnCollisionEnter", new Collision());
                Engine.Frame();
                break;
            case "background":
            case "foreground":
                // Broadcast with no frame after it, so the status shows the state just after the
                // message.
                Engine.Broadcast("OnApplicationPause", words[0] == "background");
                break;
            default:
                return $"'{line}' does not fit scene {Engine.ActiveScene}";
        }

        return Status();
    }

    public static List<GameObject> Obstacles()
    {
        return Engine.Objects.Where(o => o.GetComponent<ObstacleMovement>()).ToList();
    }

    /// <summary>
    /// The tube's turn about z, in degrees.
    /// </summary>
    public static float Angle(Transform tube)
    {
        // A turn of a about z alone is (0, 0, sin(a/2), cos(a/2)), so Atan2 gives a/2 in radians
        // and × 360/π gives a: for 10°, Atan2(sin 5°, cos 5°) = 0.0873 and 0.0873 × 360 / π = 10.
        return (float)(Math.Atan2(tube.rotation.z, tube.rotation.w) * 360 / Math.PI);
    }

    public static string Status()
    {
        switch (Engine.ActiveScene)
        {
            case 0:
                var tube = Object.FindObjectOfType<RollTube>().transform;
                return $"menu | best {PlayerManager.BestScore} | tube {Angle(tube):F1}";
            case 1:
                var m = Object.FindObjectOfType<PlayerManager>();
                var obstacles = Obstacles();
                // The lowest z, which is negative for a ring behind the player, unlike hit, which
                // takes the lowest absolute z.
                var nearest = obstacles.Count == 0 ? "-" : obstacles.Min(o => o.transform.position.z).ToString("F1");
                var color = Object.FindObjectOfType<Camera>().backgroundColor;
                return $"game | score {m.ScoreText.text} | level {m.LevelScoreText.text}"
                    + $" | slider {m.ScoreSlider.value:F2}/{m.ScoreSlider.maxValue} | {m.BestScoreText.text}"
                    + $" | {(PlayerManager.Die ? "dead" : PlayerManager.Pause ? "paused" : "playing")}"
                    + $" | tube {Angle(Object.FindObjectOfType<TubeMovement>().transform):F1}"
                    + $" | obstacles {obstacles.Count}, nearest z {nearest}"
                    + $" | background {color.r:F2} {color.g:F2} {color.b:F2}"
                    + $" | mask {(m.Mask.activeSelf ? "shown" : "hidden")}"
                    + $" | continue {(m.ContinuePanel.activeSelf ? "shown" : "hidden")}"
                    + $" | player {(m.Player ? "here" : "gone")}";
            default:
                return $"ad | the {(AdsManager.IsReward ? "rewarded" : "plain")} ad shows";
        }
    }
}
