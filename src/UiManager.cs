/*
 * Drives the in-game UI: the level label, live score, game-over, multiplier and next-level panels,
 * and a rewarded-ad button. It reads and updates shared state through the Counter singleton and
 * the AdDesigner PlayerPrefs key, and reloads a level scene chosen from the level numbers. A
 * finished rewarded ad applies a bonus of 2, sets AdDesigner to 1 and reloads, while a plain
 * replay applies 0 and sets it to 0. Other scripts reach it through the static instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class UiManager : MonoBehaviour
{ 
    public GameObject GameOverPanel;
    public GameObject MultiGainPanel;
    public GameObject AdPanel;
    public GameObject NextLevelPanel;
    public GameObject MGP;
    /// <summary>
    /// Awake sets this to the first UiManager that wakes; later ones leave it unchanged.
    /// </summary>
    public static UiManager instance;

    public Text ScoreText;
    public Text HighScoreText;
    public Text NextLevel;
    public Text TextLvl;
    public Text ScoreLive;
    public Text MultiText;

    /// <summary>
    /// Copy of the AdDesigner PlayerPrefs key, read once in Start; HandleAdResult writes 1 and
    /// Replay writes 0.
    /// </summary>
    public int AdDesigner;
    [SerializeField] string appID = "YOUR_ADMOB_APP_ID";
    [SerializeField] string RewardedID = "YOUR_ADMOB_REWARDED_AD_UNIT_ID";
    string gameId = "YOUR_UNITY_ADS_GAME_ID";
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
    
    void Start()
    {
        Advertisement.Initialize(gameId, true);
        // The label shows the smaller of LvlF and lvl, for example LvlF 4 and lvl 9 gives "Level
        // 4".
        if (Counter.instance.LvlF <= Counter.instance.lvl)
        {
            TextLvl.text = "Level " + Counter.instance.LvlF;
        }
        else { TextLvl.text = "Level " + Counter.instance.lvl; }
        // The multiplier panel appears only when CEC is above 1, so CEC 3 shows "x3".
        if (Counter.instance.CEC > 1)
        {
            MultiGainCreate();
        }
        AdDesigner = PlayerPrefs.GetInt("AdDesigner");
    }

    // Update is called once per frame
    void Update()
    {
        // Rebuilt every frame so the label follows score changes without any event.
        ScoreLive.text = "Score " + Counter.instance.Score;
    }
    public void GameStart()
    {
        GameOverPanel.SetActive(false);
        AdPanel.SetActive(false);
    }
    public void GameOver()
    {
        Counter.instance.HighScore();
        Counter.instance.LvlDesiner(Counter.instance.lvl);
        ScoreText.text = "Score:  " + Counter.instance.Score.ToString();
        HighScoreText.text = "High Score:  " + Counter.instance.HScore.ToString();
        GameOverPanel.SetActive(true);
        // The delayed ad button uses the same condition as the multiplier panel in Start.
        if (Counter.instance.CEC > 1)
        {
            StartCoroutine(AdButton());
        }
    }
    public void Replay()
    {
        // Resets the bonus and ad flag to 0 for a plain restart, the counterpart of a finished ad.
        Counter.instance.MultipleGainBonus(0);
        PlayerPrefs.SetInt("AdDesigner", 0);
        ReplayDesigner();
        // SceneManager.LoadScene takes effect at the end of the frame, so this call still runs in
        // the current scene.
        Counter.instance.ScoreDesiner(Counter.instance.Score);
    }
    public void ReplayDesigner()
    {
        //fade
        GameObject.FindGameObjectWithTag("Respawn").GetComponent<Animator>().Play("New State");
        // Uses LvlF when it is below lvl, otherwise lvl, then maps any value below 11 to Level1,
        // 11–20 to Level2 and 21–30 to Level3; LvlF 12 with lvl 25 loads Level2. A value of 31 or
        // more matches no branch and loads nothing.
        if (Counter.instance.LvlF < Counter.instance.lvl)
        {
            if (Counter.instance.LvlF < 11)
            {
                SceneManager.LoadScene("Level" + 1);
            }

            if (Counter.instance.LvlF >= 11 & Counter.instance.LvlF < 21)
            {
                SceneManager.LoadScene("Level" + 2);
            }
            if (Counter.instance.LvlF >= 21 && Counter.instance.LvlF < 31)
            {
                SceneManager.LoadScene("Level" + 3);
            }
        }
        else
        {
            if (Counter.instance.lvl < 11)
            {
                SceneManager.LoadScene("Level" + 1);
            }

            if (Counter.instance.lvl >= 11 & Counter.instance.lvl < 21)
            {
                SceneManager.LoadScene("Level" + 2);
            }
            if (Counter.instance.lvl >= 21 && Counter.instance.lvl < 31)
            {
                SceneManager.LoadScene("Level" + 3);
            }
        }

        
        
    }
   
    public void Menu()
    {
        // GameManager's LM object and GameManager itself are destroyed first, then the Counter
        // calls run before the Menu load.
        Destroy(GameManager.instance.LM);
        Destroy(GameManager.instance.gameObject);
        Counter.instance.LvlDesiner(Counter.instance.lvl);
        Counter.instance.FakeLvlCountererReset();
        Counter.instance.ScoreDesiner(Counter.instance.Score);
        Counter.instance.GoldCalculation();
        Counter.instance.GoldDemonstratationMain();
        Counter.instance.GoldAranger(0);
        SceneManager.LoadScene("Menu");
    }
    public void LevelUp()
    {   
        // Shows the banner only below 31, the same limit beyond which ReplayDesigner loads no
        // scene.
        if(Counter.instance.lvl < 31)
        {
            NextLevel.text = "LEVEL " + Counter.instance.lvl.ToString();
            NextLevelPanel.SetActive(true);
        }
        
    }
    public void LevelUpFake()
    {
        // Unlike LevelUp, this shows LvlF with no upper limit.
        NextLevel.text = "LEVEL " + Counter.instance.LvlF.ToString();
        NextLevelPanel.SetActive(true);
    }
    public void MultiGainCreate()
    {
        MultiGainPanel.SetActive(true);
        MultiText.text = "x" + Counter.instance.CEC;
    }
    public void MultiGainDestroy()
    {
        MultiGainPanel.SetActive(false);
    }
    IEnumerator AdButton()
    {
        // Waits one second of scaled game time after game over before offering the ad.
        yield return new WaitForSeconds(1f); 
        AdPanel.SetActive(true);
    }

    public void ShowAd()
    {
        // Initialize runs again here, not only in Start, before readiness is checked.
        Advertisement.Initialize(gameId, true);
        // If the rewarded ad is not ready, nothing is shown and no callback runs.
        if(Advertisement.IsReady("rewardedVideo"))
        {
            ShowOptions options = new ShowOptions();
            options.resultCallback = HandleAdResult;
            Advertisement.Show("rewardedVideo",options);
        }
    }

    /// <summary>
    /// Only a finished view grants the bonus of 2, sets AdDesigner to 1 and reloads the level;
    /// failed and skipped views just log 2 or 3.
    /// </summary>
    void HandleAdResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Counter.instance.MultipleGainBonus(2);
                PlayerPrefs.SetInt("AdDesigner", 1);
                ReplayDesigner();
                Debug.Log(1);
                break;
            case ShowResult.Failed:
                Debug.Log(2);
                break;
            case ShowResult.Skipped:
                Debug.Log(3);
                break;
            
        }
    }

}
