using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    static string SaveFile => Application.persistentDataPath + "/playerInfo.dat";

    public GameTests()
    {
        Engine.Clear();
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Program.AddScenes();
    }

    // The scene is made at the end of the first frame and started on the next.
    static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Program.Wait(0.04);
    }

    static void Play(float rocketX, float rocketY)
    {
        RocketController.instance.transform.position = new Vector3(rocketX, rocketY, 0);
        Program.Tap();
        Program.Tap();
    }

    [Fact]
    public void ALevelStartsShowingTheLowerLevelTheMultiplierAndTheKeptGameManager()
    {
        PlayerPrefs.SetInt("LvlF", 5);
        PlayerPrefs.SetInt("lvl", 12);
        PlayerPrefs.SetInt("CEC", 3);
        Load("Level1");
        var kept = GameManager.instance;
        Assert.Equal("Level 5", UiManager.instance.TextLvl.text);
        Assert.True(UiManager.instance.MultiGainPanel.activeSelf);
        Assert.Equal("x3", UiManager.instance.MultiText.text);
        Assert.True(GameObject.Find("LvlMusic(Clone)"));

        Load("Level1");
        Assert.Same(kept, GameManager.instance);
        Assert.Single(Engine.objects, g => g.GetComponent<GameManager>() != null);
        Assert.Single(Engine.objects, g => g.name == "LvlMusic(Clone)");
    }

    [Fact]
    public void ALevelBehindLvlFShowsLvlWithNoMultiplierAndNoMusicWhenItIsOff()
    {
        PlayerPrefs.SetInt("LvlF", 100);
        PlayerPrefs.SetInt("lvl", 2);
        SceneManager.LoadScene("Level1");
        Engine.Frame(Program.Step);
        Counter.instance.MusicN = 1;
        Program.Wait(0.02);
        Assert.Equal("Level 2", UiManager.instance.TextLvl.text);
        Assert.False(UiManager.instance.MultiGainPanel.activeSelf);
        Assert.True(GameObject.Find("LvlMusic(Clone)") == null);
    }

    [Fact]
    public void TheFirstTapClosesTheInstructionAndTheNextStartsTheGame()
    {
        File.WriteAllText(SaveFile, "{\"score\":40}");
        Load("Level2");
        UiManager.instance.GameOverPanel.SetActive(true);
        UiManager.instance.AdPanel.SetActive(true);
        Program.Tap();
        Assert.Equal(1, Instruction.instance.InsDecider);
        Assert.True(GameObject.Find("Instruction") == null);
        Assert.True(UiManager.instance.GameOverPanel.activeSelf);

        Program.Tap();
        Assert.False(UiManager.instance.GameOverPanel.activeSelf);
        Assert.False(UiManager.instance.AdPanel.activeSelf);
        Assert.Equal(40, Counter.instance.HScore);
        Assert.False(RocketController.instance.GetComponent<Animator>().enabled);
        Assert.Equal("BackGround", GameObject.Find("BackGroundMainNoon").GetComponent<Animator>().state);
        Program.Wait(EnemyPlaneLvl2.instance.Delay);
        Assert.Equal(2, Engine.objects.FindAll(g => g.name == "Plane(Clone)").Count);
    }

    [Fact]
    public void ABoltThatMissesAddsGoldAndScoreAndIsGoneAfterItsLife()
    {
        PlayerPrefs.SetInt("CEC", 2);
        Load("Level3");
        Play(20, 20);
        Program.Wait(0.1);
        Assert.Equal(10, Counter.instance.Gold);
        Assert.Equal("Score 75", UiManager.instance.ScoreLive.text);
        Assert.Equal(0, RocketController.instance.Cont);
        Assert.True(GameObject.Find("Lightning(Clone)"));
        Program.Wait(EnemyPlaneLvl3.instance.LightningDelayT);
        Assert.True(GameObject.Find("Lightning(Clone)") == null);
    }

    [Fact]
    public void ABoltHitsTheForceFieldFromTheWiderBoxBendsBackAndLeavesASpark()
    {
        Load("Level3");
        RocketController.instance.FFB.enabled = true;
        // One step left of the spawner and 1 further: inside the force field's box, outside the rocket's.
        Play(3.75f, 5);
        Assert.Equal(1, RocketController.instance.Cont);
        Assert.Equal(4.75f, GameObject.Find("BulletSpark(Clone)").transform.position.x);
        Assert.Equal(9.5f, GameObject.Find("Lightning(Clone)").GetComponent<LineRenderer>().GetPosition(19).x);
        Program.Wait(1.1);
        Assert.False(UiManager.instance.AdPanel.activeSelf);
    }

    [Fact]
    public void AHitEndsTheGameHalvesTheGoldAndSavesTheHighScore()
    {
        PlayerPrefs.SetInt("CEC", 2);
        PlayerPrefs.SetInt("Gold", 30);
        Load("Level3");
        RocketController.instance.GetComponent<Animator>().enabled = false;
        Play(20, 20);
        Assert.True(RocketController.instance.GetComponent<Animator>().enabled);
        RocketController.instance.transform.position = new Vector3(4.75f, 5, 0);
        Program.Wait(2);
        var ui = UiManager.instance;
        Assert.True(ui.GameOverPanel.activeSelf);
        Assert.Equal("Score:  75", ui.ScoreText.text);
        Assert.Equal("High Score:  75", ui.HighScoreText.text);
        Assert.Equal("25", Counter.instance.GoldText.text);
        Assert.False(GameObject.Find("BackGroundMainNight").GetComponent<Animator>().enabled);
        Assert.Equal("{\"score\":75}", File.ReadAllText(SaveFile));
        Assert.False(ui.AdPanel.activeSelf);
        Program.Wait(1);
        Assert.True(ui.AdPanel.activeSelf);
        Program.Wait(5);
        Assert.Equal(25, Counter.instance.Gold);
        Assert.False(ui.NextLevelPanel.activeSelf);
    }

    [Fact]
    public void ALevelWonMovesLvlOnAndLoadsTheNextLevelThreeSecondsLater()
    {
        Load("Level1");
        EnemyPlane.instance.PlaneLvl(1);
        Program.Tap();
        Program.Tap();
        Counter.instance.Gold = 45;
        Program.Wait(3 * EnemyPlane.instance.Delay);
        Assert.True(UiManager.instance.NextLevelPanel.activeSelf);
        Assert.Equal("LEVEL 2", UiManager.instance.NextLevel.text);
        Assert.Equal(100, Counter.instance.LvlF);

        Program.Wait(3);
        Assert.Equal("Level1", Engine.scene);
        Assert.Equal("Level 2", UiManager.instance.TextLvl.text);
        Assert.Equal("x2", UiManager.instance.MultiText.text);
        Assert.Equal(45, Counter.instance.Gold);
    }

    [Theory]
    [InlineData(10, "Level2")]
    [InlineData(20, "Level3")]
    [InlineData(30, "Menu")]
    public void ARealWinLoadsTheSceneOfTheNextLevelsBand(int lvl, string scene)
    {
        PlayerPrefs.SetInt("LvlF", 100);
        PlayerPrefs.SetInt("lvl", lvl);
        Load("Level1");
        GameManager.instance.NextLevel();
        Program.Wait(3.1);
        Assert.Equal(scene, Engine.scene);
        Assert.Equal(lvl + 1, PlayerPrefs.GetInt("lvl"));
    }

    [Fact]
    public void AWinWhileLvlFIsBehindLvlMovesOnlyLvlF()
    {
        PlayerPrefs.SetInt("LvlF", 3);
        PlayerPrefs.SetInt("lvl", 12);
        Load("Level1");
        GameManager.instance.NextLevel();
        Assert.Equal("LEVEL 4", UiManager.instance.NextLevel.text);
        Program.Wait(3.1);
        Assert.Equal("Level1", Engine.scene);
        Assert.Equal(12, Counter.instance.lvl);
        Assert.Equal("Level 4", UiManager.instance.TextLvl.text);
        Assert.Equal("x2", UiManager.instance.MultiText.text);

        // LvlF 11 is won in the stage-1 scene, with no stage-2 scene loaded before.
        EnemyPlaneLvl2.instance = null;
        Counter.instance.FakeLvlDesiner(10);
        GameManager.instance.NextLevel();
        Program.Wait(3.1);
        Assert.Equal("Level2", Engine.scene);
        Assert.Equal(13, EnemyPlane.Waves);
    }

    [Theory]
    [InlineData(1, "Level1")]
    [InlineData(100, "Level2")]
    public void ReplayResetsTheMultiplierPlaysTheFadeAndReloadsTheLevel(int lvlF, string scene)
    {
        PlayerPrefs.SetInt("LvlF", lvlF);
        PlayerPrefs.SetInt("lvl", 15);
        PlayerPrefs.SetInt("CEC", 3);
        PlayerPrefs.SetInt("AdDesigner", 1);
        Load("Level3");
        UiManager.instance.Replay();
        Assert.Equal("New State", GameObject.FindGameObjectWithTag("Respawn").GetComponent<Animator>().state);
        Program.Wait(0.04);
        Assert.Equal(scene, Engine.scene);
        Assert.Equal(1, Counter.instance.CEC);
        Assert.Equal(0, UiManager.instance.AdDesigner);
    }

    [Fact]
    public void MenuBanksTheGoldAndLeavesNothingOfTheLevel()
    {
        PlayerPrefs.SetInt("LvlF", 4);
        PlayerPrefs.SetInt("lvl", 9);
        PlayerPrefs.SetInt("GoldBank", 100);
        PlayerPrefs.SetInt("Gold", 20);
        Load("Level1");
        UiManager.instance.Menu();
        Assert.Equal("120", Counter.instance.GoldText.text);
        Program.Wait(0.02);
        Assert.Equal("Menu", Engine.scene);
        Assert.Empty(Engine.objects);
        Assert.Equal(1, PlayerPrefs.GetInt("LvlF"));
        Assert.Equal(0, PlayerPrefs.GetInt("Gold"));
    }

    [Fact]
    public void AFinishedAdAddsTwoToTheMultiplierAndReloadsTheLevel()
    {
        PlayerPrefs.SetInt("CEC", 2);
        Load("Level1");
        // Only the rewarded placement has loaded.
        Advertisement.placements.Remove("video");
        UiManager.instance.ShowAd();
        Advertisement.placements.Add("video");
        Program.Wait(0.04);
        Assert.Equal("x4", UiManager.instance.MultiText.text);
        Assert.Equal(1, UiManager.instance.AdDesigner);
    }

    [Theory]
    [InlineData(ShowResult.Skipped)]
    [InlineData(ShowResult.Failed)]
    public void ASkippedOrFailedAdChangesNothing(ShowResult result)
    {
        PlayerPrefs.SetInt("CEC", 2);
        Load("Level1");
        var ui = UiManager.instance;
        Advertisement.nextResult = result;
        ui.ShowAd();
        Program.Wait(0.04);
        Assert.Same(ui, UiManager.instance);
        Assert.Equal(2, Counter.instance.CEC);
    }

    [Fact]
    public void MultiGainDestroyHidesTheMultiplier()
    {
        PlayerPrefs.SetInt("CEC", 2);
        Load("Level1");
        UiManager.instance.MultiGainDestroy();
        Assert.False(UiManager.instance.MultiGainPanel.activeSelf);
    }

    [Fact]
    public void TheHighScoreIsSavedAndLoadedAndKeptWithNoFile()
    {
        Load("Level1");
        Counter.instance.HScore = 90;
        GameManager.instance.Save();
        Counter.instance.HScore = 0;
        GameManager.instance.Load();
        Assert.Equal(90, Counter.instance.HScore);

        File.Delete(SaveFile);
        Counter.instance.HScore = 7;
        GameManager.instance.Load();
        Assert.Equal(7, Counter.instance.HScore);
    }
}
