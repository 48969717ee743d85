/*
 * Holds the running score, coin, kill and distance counters for one run, shows score and coins in
 * UI text fields, and keeps lifetime totals and the high score in PlayerPrefs. The instance
 * registers itself in Awake, so other code reaches it through Instance. Assigning Score saves a
 * beaten high score and reports the new score to the achievement manager, while Coin and KillEnemy
 * assignments feed the stored totals. Two coroutines add to the distance counter every 0.1 s while
 * a flag allows it, and count a timer label down once per second.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ScoreManagerScript : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so Instance is null for any caller that runs before this object wakes; the
    /// last instance to wake replaces earlier ones.
    /// </summary>
    private static ScoreManagerScript scoreManagerInstance;
    private int distance;
    private int score, killEnemy, killHoney, killJelly;
    private int coins;
    public Text scoreText, coinText, timerText, killEnemyText, highScoreText;
    /// <summary>
    /// Gates DistanceCounter: while false, the coroutine keeps looping but leaves Distance
    /// unchanged.
    /// </summary>
    bool isStartDistanceCointer = true;
    void Awake()
    {
        scoreManagerInstance = this;
    }
    // Use this for initialization
    void Start()
    {
        // HighScore writes a zero default the first time it is read, so the label shows 0 on a
        // fresh install.
        highScoreText.text = string.Empty + HighScore;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public static ScoreManagerScript Instance
    {
        get
        {
            return scoreManagerInstance;
        }
    }

    public int Score
    {
        get
        {
            return score;
        }
        set
        {
            score = value;
            // Checked on every assignment, so the high score is saved as soon as it is beaten, not
            // at the end of a run.
            if (score > HighScore)
            {
                HighScore = score;
            }
            scoreText.text = string.Empty + score;
            AchivementManagerScript.Instance.CheckAchivementProgress(score);
        }
    }

    public int Distance
    {
        get
        {
            return distance;
        }
        set
        {
            distance = value;
        }
    }

    public int Coin
    {
        get
        {
            return coins;
        }
        set
        {
            coins = value;
            // Adds one to the lifetime total per assignment, whatever the new value; setting Coin
            // from 3 to 8 raises TotalCoins by 1.
            TotalCoins++;
            coinText.text = string.Empty + coins;
        }
    }

    public int KillEnemy
    {
        get
        {
            return killEnemy;
        }
        set
        {
            // Adds only the difference, worked out before the field changes; going from 2 to 5
            // adds 3, and assigning a lower value subtracts.
            TotalKillEnemy += value - killEnemy;
            killEnemy = value;
        }
    }

    public int KillHoney
    {
        get
        {
            return killHoney;
        }
        set
        {
            killHoney = value;
        }
    }

    public int KillJelly
    {
        get
        {
            return killJelly;
        }
        set
        {
            killJelly = value;
        }
    }

    public int HighScore
    {
        get
        {
            // A missing key is created with 0 before it is read, so each total getter also writes
            // to PlayerPrefs on first use.
            if (!PlayerPrefs.HasKey("highScore"))
            {
                PlayerPrefs.SetInt("highScore", 0);
            }
            return PlayerPrefs.GetInt("highScore");
        }
        set
        {
            PlayerPrefs.SetInt("highScore", value);
        }
    }

    public int TotalDistance
    {
        get
        {
            if (!PlayerPrefs.HasKey("totalDistance"))
            {
                PlayerPrefs.SetInt("totalDistance", 0);
            }
            return PlayerPrefs.GetInt("totalDistance");
        }
        set
        {
            PlayerPrefs.SetInt("totalDistance", value);
        }
    }

    public int TotalKillEnemy
    {
        get
        {
            if (!PlayerPrefs.HasKey("totalKillEnemy"))
            {
                PlayerPrefs.SetInt("totalKillEnemy", 0);
            }
            return PlayerPrefs.GetInt("totalKillEnemy");
        }
        set
        {
            PlayerPrefs.SetInt("totalKillEnemy", value);
        }
    }

    public int TotalCoins
    {
        get
        {
            if (!PlayerPrefs.HasKey("totalCoins"))
            {
                PlayerPrefs.SetInt("totalCoins", 0);
            }
            return PlayerPrefs.GetInt("totalCoins");
        }
        set
        {
            PlayerPrefs.SetInt("totalCoins", value);
        }
    }

    public int TotalBackFlip
    {
        get
        {
            if (!PlayerPrefs.HasKey("totalBackFlip"))
            {
                PlayerPrefs.SetInt("totalBackFlip", 0);
            }
            return PlayerPrefs.GetInt("totalBackFlip");
        }
        set
        {
            PlayerPrefs.SetInt("totalBackFlip", value);
        }
    }

    public int TotalJumps
    {
        get
        {
            if (!PlayerPrefs.HasKey("totalJump"))
            {
                PlayerPrefs.SetInt("totalJump", 0);
            }
            return PlayerPrefs.GetInt("totalJump");
        }
        set
        {
            PlayerPrefs.SetInt("totalJump", value);
        }
    }

    public bool IsStartDistanceCounter
    {
        get
        {
            return isStartDistanceCointer;
        }
        set
        {
            isStartDistanceCointer = value;
        }
    }

    public void ResetScoreStatistics()
    {
        // Goes through the property, so the label, high-score check and achievement check all run;
        // the other counters are cleared on their fields, which leaves the lifetime totals
        // untouched.
        Score = 0;
        killEnemy = 0;
        coins = 0;
        distance = 0;
        scoreText.text = "0";
        coinText.text = "0";
        highScoreText.text = string.Empty + HighScore;
    }

    IEnumerator DistanceCounter()
    {
        while (true)
        {
            if (isStartDistanceCointer)
            {
                // Adds one step per 0.1 s wait, about ten per second while the flag is set.
                Distance++;
            }
            yield return new WaitForSeconds(0.1f);
        }
    }

    public void SetTimer(int seconds)
    {
        StartCoroutine(TimerCoroutine(seconds));
    }

    IEnumerator TimerCoroutine(int seconds)
    {
        // Counts down inclusively: SetTimer(3) shows 3, 2, 1, 0 for one second each, then clears
        // the label.
        for (int i = seconds; i >= 0; i--)
        {
            timerText.text = "Time : " + i;
            yield return new WaitForSeconds(1);
        }
        timerText.text = string.Empty;
    }
} 
