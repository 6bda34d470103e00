using UnityEngine;
using UnityEngine.UI;

public class Counter : MonoBehaviour
{
    public static Counter instance;

    public int Score;
    public int HScore;
    public int Gold;
    public int lvl;
    public int LvlF;
    public int CEC;
    // 0 is on; set in the scene.
    public int MusicN;
    public int SoundN;

    public Text GoldText;

    private void Awake()
    {
        instance = this;
        // Kept from scene to scene in PlayerPrefs; Score starts at 0 in each scene.
        lvl = PlayerPrefs.GetInt("lvl", 1);
        LvlF = PlayerPrefs.GetInt("LvlF", 1);
        CEC = PlayerPrefs.GetInt("CEC", 1);
        Gold = PlayerPrefs.GetInt("Gold");
        HScore = PlayerPrefs.GetInt("HScore");
    }

    public void AntiRocketScore(int n)
    {
        Score += n;
    }

    public void MakingGold(int n)
    {
        Gold += n;
    }

    public void HighScore()
    {
        if (Score > HScore)
        {
            HScore = Score;
        }
    }

    public void HScoreDesiner(int n)
    {
        PlayerPrefs.SetInt("HScore", n);
    }

    public void ScoreDesiner(int n)
    {
        PlayerPrefs.SetInt("Score", n);
    }

    public void LvlDesiner(int n)
    {
        PlayerPrefs.SetInt("lvl", n);
    }

    public void FakeLvlDesiner(int n)
    {
        LvlF = n;
        PlayerPrefs.SetInt("LvlF", n);
    }

    public void LvlCounterer()
    {
        lvl++;
        LvlDesiner(lvl);
    }

    public void LvlCountererFake()
    {
        FakeLvlDesiner(LvlF + 1);
    }

    public void FakeLvlCountererReset()
    {
        FakeLvlDesiner(1);
    }

    // 0 sets the multiplier back to 1; any other bonus adds to it.
    public void MultipleGainBonus(int b)
    {
        CEC = b == 0 ? 1 : CEC + b;
        PlayerPrefs.SetInt("CEC", CEC);
    }

    // The gold that the next scene starts with.
    public void GoldAranger(int g)
    {
        PlayerPrefs.SetInt("Gold", g);
    }

    // A lost game costs half the gold.
    public void GoldDecrease()
    {
        Gold /= 2;
    }

    public void GoldCalculation()
    {
        PlayerPrefs.SetInt("GoldBank", PlayerPrefs.GetInt("GoldBank") + Gold);
    }

    public void GoldDemonstratationMain()
    {
        GoldText.text = "" + PlayerPrefs.GetInt("GoldBank");
    }
}
