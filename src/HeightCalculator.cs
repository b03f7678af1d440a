using UnityEngine;

/// <summary>
/// Turns this object's height into score. Each frame during play it raises the score to the current
/// whole-number height. During a revival the height also counts the previous run's score.
/// </summary>
public class HeightCalculator : MonoBehaviour
{

    public static HeightCalculator instance;

    private int score = 0;

    void Awake()
    {
        instance = instance == null ? this : instance;
    }

    private int markerToMarkerDistance;

    public int GetCurrentHeight()
    {
        if (GlobalData.isInRevival)
        {
            // The cast truncates, so a height of 12.9 counts as 12.
            return (int)transform.position.y + Stats.GetLastGamePlayScore();
        }
        return (int)transform.position.y;
    }

    public void UpdateScoreByDistance()
    {
        int currentHeightLocal = GetCurrentHeight();
        // The score only ever grows from height. At a score of 12 and a height of 15, UpdateScore
        // gets 3.
        if (ScoreManager.score < currentHeightLocal)
        {
            ScoreManager.instance.UpdateScore(currentHeightLocal - ScoreManager.score);
        }
    }

    void Update()
    {

        if (!GlobalData.isInGamePlay || GlobalData.isInGameOver || GlobalData.isInTutorial)
        {
            return;
        }

        if (!BallManager.instance.isAnyBallJumped)
        {
            return;
        }

        UpdateScoreByDistance();
    }

}
