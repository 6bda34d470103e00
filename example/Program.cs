// The start: it does the engine's part on the engine stand-in in stubs/. It makes the scenes, loads the
// one that its first argument names, then runs frames, taps and the UiManager buttons read from
// standard input, and prints the scene, its texts and the panels that show after each command.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public const float Step = 0.02f;

    public static void Main(string[] args)
    {
        AddScenes();
        SceneManager.LoadScene(args.Length > 0 ? args[0] : "Level1");
        for (string line = ""; line != null; line = Console.ReadLine())
        {
            var word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Append("").ToArray();
            try
            {
                switch (word[0])
                {
                    case "tap": Tap(); break;
                    case "wait": Wait(double.Parse(word[1], CultureInfo.InvariantCulture)); break;
                    case "load": SceneManager.LoadScene(word[1]); break;
                    case "Replay": UiManager.instance.Replay(); break;
                    case "Menu": UiManager.instance.Menu(); break;
                    case "ShowAd": UiManager.instance.ShowAd(); break;
                    case "MultiGainDestroy": UiManager.instance.MultiGainDestroy(); break;
                }
            }
            catch (Exception e)
            {
                Debug.Log(e.Message);
            }
            Wait(2 * Step);
            Console.WriteLine(Engine.scene + string.Concat(Engine.objects.Select(g =>
                g.GetComponent<Text>() is Text t ? " | " + g.name + ": " + t.text
                : g.activeSelf && g.name.EndsWith("Panel") ? " | [" + g.name + "]" : "")));
        }
    }

    // The mouse pressed for one frame, then a few frames.
    public static void Tap()
    {
        Engine.Tap(Step);
        Wait(0.1);
    }

    public static void Wait(double seconds)
    {
        for (int i = 0; i < Math.Round(seconds / Step); i++) Engine.Frame(Step);
    }

    public static void AddScenes()
    {
        Engine.scenes["Level1"] = () => Make(1);
        Engine.scenes["Level2"] = () => Make(2);
        Engine.scenes["Level3"] = () => Make(3);
    }

    static GameObject Hidden(string name)
    {
        var g = new GameObject(name);
        g.SetActive(false);
        return g;
    }

    static Text Label(string name) => new GameObject(name).AddComponent<Text>();

    // A level scene of stage 1, 2 or 3, as the scene file would make it; prefabs are blank placeholders.
    static void Make(int stage)
    {
        new GameObject("GameManager").AddComponent<GameManager>().LvlMusic = Hidden("LvlMusic");
        new GameObject("Counter").AddComponent<Counter>().GoldText = Label("GoldText");
        var ui = new GameObject("UiManager").AddComponent<UiManager>();
        ui.GameOverPanel = Hidden("GameOverPanel");
        ui.MultiGainPanel = Hidden("MultiGainPanel");
        ui.AdPanel = Hidden("AdPanel");
        ui.NextLevelPanel = Hidden("NextLevelPanel");
        ui.ScoreText = Label("ScoreText");
        ui.HighScoreText = Label("HighScoreText");
        ui.NextLevel = Label("NextLevel");
        ui.TextLvl = Label("TextLvl");
        ui.ScoreLive = Label("ScoreLive");
        ui.MultiText = Label("MultiText");
        new GameObject("Instruction").AddComponent<Instruction>();

        var rocket = new GameObject("Rocket");
        rocket.AddComponent<Animator>();
        var controller = rocket.AddComponent<RocketController>();
        controller.FFB = rocket.AddComponent<BoxCollider2D>();
        controller.FFB.enabled = false;
        controller.BulletSpark = Hidden("BulletSpark");

        new GameObject(new[] { "BackGroundMainMorning", "BackGroundMainNoon", "BackGroundMainNight" }[stage - 1]).AddComponent<Animator>();
        new GameObject("Fade") { tag = "Respawn" }.AddComponent<Animator>();

        var spawner = new GameObject(new[] { "EnemyPlane", "EnemyPlaneLvl2", "EnemyPlaneLvl3" }[stage - 1]);
        if (stage == 1) spawner.AddComponent<EnemyPlane>().Plane = Hidden("Plane");
        if (stage == 2) spawner.AddComponent<EnemyPlaneLvl2>().Plane = Hidden("Plane");
        if (stage == 3)
        {
            // Up and to the right of the rocket: a bolt ends near it, and its jitter decides a hit.
            spawner.transform.position = new Vector3(5, 5, 0);
            var stage3 = spawner.AddComponent<EnemyPlaneLvl3>();
            stage3.LightningHight = 0.25f;
            stage3.LightningDelayT = 0.5f;
            stage3.Plane = Hidden("Lightning");
            stage3.Plane.AddComponent<LineRenderer>();
            var bolt = stage3.Plane.AddComponent<Lightning>();
            bolt.Blue = Hidden("Blue").AddComponent<LineRenderer>();
            bolt.Purple = Hidden("Purple").AddComponent<LineRenderer>();
            bolt.TeS1 = Hidden("TeS1");
            bolt.TeS2 = Hidden("TeS2");
        }
    }
}
