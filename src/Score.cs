/*
 * Keeps the running score, shows it in the in-game text, and raises floating texts from the
 * PooledFloatingText component on ObjectsDB's object. Kills go through IncreaseScore, which also
 * drives the multi-kill streak; crate pickups add score without affecting the streak. DisplayScore
 * writes the final score and lets GameData decide whether to show the new-high-score image.
 */
using UnityEngine;
using UnityEngine.UI;

public class Score : MonoBehaviour
{
    #region Variables
    public int score = 0;
    private Text scoreText;

    [Header("Score Clouds Display")]
    public bool displayScoreClouds = false;
    public bool displayCrateScore = false;
    public float displayScoreDuration;
    public float floatingTextSpeed;
    public GameObject floatingTextPrefab;

    [Header("MultiKills")]
    public float multiKillTime;
    /// <summary>
    /// Time until which the next kill still counts toward the streak.
    /// </summary>
    private float multiKillTimer = 0;
    public float multiKillDisplayDuration;
    private int multiKillCount = 0;
    public string[] killMessages;
    /// <summary>
    /// Index of the last message shown for streaks above 5.
    /// </summary>
    private int lastKillMessage = 0;

    private PooledFloatingText floatingTextPool;
    #endregion

    private void Start()
    {
        // Requires Overseer and ObjectsDB.instance to be set up before this Start.
        transform.parent = Overseer.overseer.transform;
        scoreText = Overseer.overseer.inGameGui.score;
        floatingTextPool = ObjectsDB.instance.GetComponent<PooledFloatingText>();
    }

    public void IncreaseScore(int amount, Transform destroyedObject, float speed)
    {
        score += amount;
        scoreText.text = score.ToString();
        if (displayScoreClouds)
        {
            floatingTextPool.DisplayText(TextID.score, multiKillDisplayDuration, floatingTextSpeed, amount.ToString(), destroyedObject.position);
        }
        MultiKill(destroyedObject.position);
    }

    public void WeaponCratePicked(int amount, Transform pickedObject, float speed)
    {
        score += amount;
        scoreText.text = score.ToString();
        if (displayCrateScore)
        {
            floatingTextPool.DisplayText(TextID.weaponChange, multiKillDisplayDuration, floatingTextSpeed, amount.ToString(), Overseer.overseer.player.sight.position);
        }
    }

    /// <summary>
    /// A kill after the window closes resets the count to 0 and shows nothing. Streak counts 1 to 5
    /// show killMessages 0 to 4. For example, kills at 0, 0.5 and 1.0 seconds with multiKillTime 1
    /// show message 0 and then message 1.
    /// </summary>
    private void MultiKill(Vector3 enemyPosition)
    {
        if(Time.time > multiKillTimer)
            multiKillCount = 0;
        else
        {
            multiKillCount++;
            if (multiKillCount > 5)
            {
                // Range is 4 up to Length - 1, since the int overload excludes the maximum.
                int num = UnityEngine.Random.Range(4, killMessages.Length);
                if (lastKillMessage == num)
                {
                    // Steps to another message so the same one is not shown twice in a row. With 8
                    // messages, num 7 becomes (4 % 4) + 4 = 4.
                    num = ((num - 3) % (killMessages.Length - 4)) + 4;
                }
                floatingTextPool.DisplayText(TextID.multiKill, multiKillDisplayDuration, floatingTextSpeed, killMessages[num], enemyPosition);
                lastKillMessage = num;
            }
            else
            {
                floatingTextPool.DisplayText(TextID.multiKill, multiKillDisplayDuration, floatingTextSpeed, killMessages[multiKillCount - 1], enemyPosition);
            }
        }
        // Every kill pushes the window forward, whether or not it extended a streak.
        multiKillTimer = Time.time + multiKillTime;
    }

    public void DisplayScore()
    {
        Overseer.overseer.inGameGui.endGameScore.text = score.ToString();
        Overseer.overseer.inGameGui.newHighScoreImage.enabled = GameData.instance.CheckNewScore(score);
    }
}
