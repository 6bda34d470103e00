/*
 * Keeps one persistent game controller that runs a round and moves the player between level
 * scenes. Update picks the background animation from whichever enemy spawner is in the scene, and
 * launches the rocket on a click once the instruction gate allows it. GameStart loads the saved
 * high score and starts the spawner. NextLevel and GameOver update the shared Counter and UI and
 * then change scenes through delayed coroutines. The high score is kept as JSON in
 * persistentDataPath: GameStart reads it through Load and GameOver writes it through Save.
 */
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;

[System.Serializable]
class PlayerData
{
    public int score;
}

public class GameManager : MonoBehaviour
{
    public static GameManager instance;

    GameObject UI;
    GameObject Roc;

    public GameObject LvlMusic;
    public GameObject LM;

    bool gameOver;

    public int score;

    private void Awake()
    {
        // The object is marked persistent before the singleton check, so the first instance
        // survives scene loads and any copy made by reloading a scene is destroyed.
        DontDestroyOnLoad(gameObject);
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }
    void Start()
    {
        gameOver = true;
        // Level music is spawned only when MusicN is 0, and it is also made persistent so it keeps
        // playing across scene loads.
        if (Counter.instance.MusicN == 0)
        {
            LM = Instantiate(LvlMusic, transform.position, Quaternion.identity);
            DontDestroyOnLoad(LM);
        }
    }

    private void Update()
    {
        // The spawners are checked in order, so a scene holding "EnemyPlane" uses the morning
        // background even if a later spawner also exists.
        if (GameObject.Find("EnemyPlane"))
        {
            GameObject.Find("BackGroundMainMorning").GetComponent<Animator>().Play("BackGround");
        }
        else if (GameObject.Find("EnemyPlaneLvl2"))
        {
            GameObject.Find("BackGroundMainNoon").GetComponent<Animator>().Play("BackGround");
        }
        else if (GameObject.Find("EnemyPlaneLvl3"))
        {
            GameObject.Find("BackGroundMainNight").GetComponent<Animator>().Play("BackGround");
        }

        // A click launches the rocket only while InsDecider is 1.
        if (Input.GetMouseButtonDown(0) && Instruction.instance.InsDecider == 1)
        {
            RocketController.instance.RocketStart();
        }

    }

    public void GameStart() // game start function
    {
        UiManager.instance.GameStart();
        RocketController.instance.RocketAcceleration();
        Load();

        if (GameObject.Find("EnemyPlane"))
        {
            EnemyPlane.instance.StartGenerate();
        }
        else if (GameObject.Find("EnemyPlaneLvl2"))
        {
            EnemyPlaneLvl2.instance.StartGenerate();
            // The rocket's Animator is turned off in the stage-2 scene and back on in stage 3.
            RocketController.instance.GetComponent<Animator>().enabled = false;
        }
        else if (GameObject.Find("EnemyPlaneLvl3"))
        {
            EnemyPlaneLvl3.instance.StartGenerate();
            RocketController.instance.GetComponent<Animator>().enabled = true;
        }
    }

    public void NextLevel() // game win function
    {
        // While LvlF is below lvl, only the LvlF counter advances and the next scene is chosen
        // from LvlF; otherwise FakeLvlDesiner(100) runs, lvl advances, and the scene is chosen
        // from lvl.
        if (Counter.instance.LvlF < Counter.instance.lvl)
        {
            Debug.Log("fake");

            Counter.instance.LvlCountererFake();

            UiManager.instance.LevelUpFake();

            StartCoroutine(LoadLevelAfterDelayFake(3));
        }
        else
        {
            Debug.Log("real");

            Counter.instance.FakeLvlDesiner(100);

            Counter.instance.LvlCounterer(); 

            UiManager.instance.LevelUp();

            StartCoroutine(LoadLevelAfterDelay(3));
        }

        // The gold, high-score and bonus updates run after either branch.
        Counter.instance.GoldAranger(Counter.instance.Gold);
        Counter.instance.HScoreDesiner(Counter.instance.HScore);
        Counter.instance.MultipleGainBonus(1);
    }

    public void GameOver() // game over function
    {
        gameOver = false;

        if (GameObject.Find("EnemyPlane"))
        {
            EnemyPlane.instance.StopGenerate();
            GameObject.Find("BackGroundMainMorning").GetComponent<Animator>().enabled = false;
        }
        else if (GameObject.Find("EnemyPlaneLvl2"))
        {
            EnemyPlaneLvl2.instance.StopGenerate();
            GameObject.Find("BackGroundMainNoon").GetComponent<Animator>().enabled = false;
        }
        else if (GameObject.Find("EnemyPlaneLvl3"))
        {
            EnemyPlaneLvl3.instance.StopGenerate();
            GameObject.Find("BackGroundMainNight").GetComponent<Animator>().enabled = false; 
        }
        Counter.instance.HScoreDesiner(Counter.instance.HScore);
        Counter.instance.ScoreDesiner(Counter.instance.Score);
        Counter.instance.HScoreDesiner(Counter.instance.HScore);

        // The gold label is rewritten after the decrease so it shows the reduced amount.
        Counter.instance.GoldDecrease();

        Counter.instance.GoldText.text = "" + Counter.instance.Gold;

        UiManager.instance.GameOver();
        Save();
    }

    public void Save()
    {
        PlayerData data = new PlayerData();
        // Only HScore is persisted, and the file is replaced as a whole on each save.
        data.score = Counter.instance.HScore;

        File.WriteAllText(Application.persistentDataPath + "/playerInfo.dat", JsonUtility.ToJson(data));
    }
     public void Load()
    {
        // With no save file, HScore keeps its current value.
        if (File.Exists(Application.persistentDataPath + "/playerInfo.dat"))
        {
            PlayerData data = JsonUtility.FromJson<PlayerData>(File.ReadAllText(Application.persistentDataPath + "/playerInfo.dat"));

            Counter.instance.HScore = data.score;
        }
    }

    IEnumerator LoadLevelAfterDelay(int t) // loader function
    {
        yield return new WaitForSeconds(t);

        // Levels map to scenes in tens: lvl 15 falls in 11–20 and loads "Level" + 2, which is
        // "Level2". Exactly 31 returns to "Menu", and anything above 31 loads nothing.
        if (Counter.instance.lvl < 11)
        {
            SceneManager.LoadScene("Level" + 1);
            // LoadScene finishes in a later frame, so this call still reaches the spawner of the
            // scene being left.
            EnemyPlane.instance.PlaneLvl(Counter.instance.lvl);
        }
        else if (Counter.instance.lvl >= 11 && Counter.instance.lvl < 21)
        {
            SceneManager.LoadScene("Level" + 2);
        }
        else if (Counter.instance.lvl >= 21 && Counter.instance.lvl < 31)
        {
            SceneManager.LoadScene("Level" + 3);
        }
        else if (Counter.instance.lvl == 31)
        {
            SceneManager.LoadScene("Menu");
        }
        
        Debug.Log(Counter.instance.lvl);
    }

    IEnumerator LoadLevelAfterDelayFake(int t) // loader function
    {
        yield return new WaitForSeconds(t);

        // Same tens mapping as the real loader, but there is no menu case, so an LvlF of 31 or
        // more loads nothing.
        if (Counter.instance.LvlF < 11)
        {
            SceneManager.LoadScene("Level" + 1);
            EnemyPlane.instance.PlaneLvl(Counter.instance.LvlF);
        }
        else if (Counter.instance.LvlF >= 11 && Counter.instance.LvlF < 21)
        {
            SceneManager.LoadScene("Level" + 2);
            // LvlF 11 is won in the stage-1 scene, so the spawner of the current scene is told.
            (GameObject.Find("EnemyPlane") ? EnemyPlane.instance : EnemyPlaneLvl2.instance).PlaneLvl(Counter.instance.LvlF);
        }
        else if (Counter.instance.LvlF >= 21 && Counter.instance.LvlF < 31)
        {
            SceneManager.LoadScene("Level" + 3);
        }
        
        Debug.Log(Counter.instance.LvlF);
    }

}
