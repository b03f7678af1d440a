using UnityEngine;

/// <summary>
/// Schedules boost drops at score thresholds. Each play start sets the next threshold 40 to 69
/// points ahead. Update drops a boost once the score passes the threshold and no power-up is
/// active, then sets a new threshold.
/// </summary>
public class PowerupManager : MonoBehaviour
{

    public static PowerupManager instance;

    /// <summary>
    /// The high starting value stops any drop before the first OnGamePlay sets a real threshold.
    /// </summary>
    private static int nextPowerupAtScore = 99999;

    void Awake()
    {
        instance = instance == null ? this : instance;
    }

    void OnEnable()
    {
        GameManager.OnGamePlay += OnGamePlay;
    }

    void OnDisable()
    {
        GameManager.OnGamePlay -= OnGamePlay;
    }

    void OnGamePlay()
    {
        // A revival schedules from the kept score, and a fresh game from its current score.
        if (GlobalData.isInRevival)
        {
            IncreaseNextPowerupAtScore();
        }
        else
        {
            nextPowerupAtScore = 0;
            IncreaseNextPowerupAtScore();
        }
        
    }

    void IncreaseNextPowerupAtScore()
    {
        // The integer Random.Range leaves out its upper bound, so a score of 100 gives a threshold
        // from 140 to 169.
        nextPowerupAtScore = ScoreManager.score + Random.Range(40, 70);
    }

    void Update()
    {

        if (!GlobalData.isInGamePlay || GlobalData.isInGameOver || GlobalData.isInTutorial)
        {
            return;
        }

        // While a power-up is active the threshold stays passed, so the drop happens as soon as
        // the power-up ends.
        if (ScoreManager.score > nextPowerupAtScore && !BallManager.instance.IsAnyPowerUpActive())
        {
            IncreaseNextPowerupAtScore();
            DropPowerup();
        }
    }

    void DropPowerup()
    {
        BoostManager.instance.DropBoost();
    }

 }
