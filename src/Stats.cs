/*
 * Keeps per-level play statistics in PlayerPrefs under keys made by prefixing a level name, such
 * as "DefaultbestScore", and shows the default level's values in UI text fields. UpdateStats
 * records a finished game, and the getters read the stored values, which are 0 for keys never set.
 */
using UnityEngine;
using UnityEngine.UI;

public class Stats : MonoBehaviour 
{
    [SerializeField]
    Text UIBestScore;
    [SerializeField]
    Text UIGamePlayed;
    [SerializeField]
    Text UITotalScore;
    [SerializeField]
    Text UIAverageScore;
    [SerializeField]
    Text UITimeSpent;

    const string Level_1 = "Default";

    const string KeyBestScore = "bestScore";
    const string KeyGamePlayed = "gamePlayed";
    const string KeyTotalScore = "totalScore";
    const string KeyAverageScore = "averageScore";
    const string KeyTimeSpent = "timeSpent";

    const string KeyLastScore = "lastScore";
    const string KeyLastStar = "lastStar";

	void Start () 
	{
        ShowStats(Level_1);
	}
	
    void ShowStats( string level = Level_1 )
    {
        UIBestScore.text = GetData(level + KeyBestScore).ToString();
        UIGamePlayed.text = GetData(level + KeyGamePlayed).ToString();
        UITotalScore.text = GetData(level + KeyTotalScore).ToString();
        UIAverageScore.text = GetData(level + KeyAverageScore).ToString();
        // Stored seconds are split into minutes and seconds; 125 is shown as "2M 5S".
        UITimeSpent.text = (GetData(level + KeyTimeSpent) / 60).ToString() + "M " + (GetData(level + KeyTimeSpent) % 60).ToString() + "S";
    }

    /// <summary>
    /// The play count is incremented before the average is computed, so the divisor is never zero,
    /// and the average uses integer division. Example: 2 games totalling 300, plus a score of 50,
    /// stores 3 games, a total of 350 and an average of 116. Fractions of gameTime are dropped.
    /// </summary>
    public static void UpdateStats( int score , int star, float gameTime , string level = Level_1 )
    {
        SaveLastGamePlayData( score , star);
        SetData(level + KeyGamePlayed, GetData(level + KeyGamePlayed) + 1 );
        SetData(level + KeyTotalScore, GetData(level + KeyTotalScore) + score);
        SetData(level + KeyAverageScore, GetData(level + KeyTotalScore) / GetData(level + KeyGamePlayed));
        SetData(level + KeyTimeSpent, GetData(level + KeyTimeSpent) + (int)gameTime);
        SetData(level + KeyBestScore, HighScore(score, level));
    }

    /// <summary>
    /// The last score and stars are stored without a level prefix, so all levels share them.
    /// </summary>
    static void SaveLastGamePlayData(int score , int star)
    {
        PlayerPrefs.SetInt(KeyLastScore, score);
        PlayerPrefs.SetInt(KeyLastStar, star);
    }

    static int GetData(string key)
    {
        return PlayerPrefs.GetInt(key);
    }

    static void SetData(string key , int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    /// <summary>
    /// Returns the larger of the stored best and the new score; on a tie, the new score is
    /// returned, which has the same value.
    /// </summary>
    static int HighScore( int score , string level = Level_1)
    {
        if (GetData(level + KeyBestScore) > score) return GetData(level + KeyBestScore);
        return score;
    }

    public static int GetBestScore(string level = Level_1)
    {
        return GetData(level + KeyBestScore);
    }

    public static int GetGamePlayed(string level = Level_1)
    {
        return GetData(level + KeyGamePlayed);
    }

    public static int GetTotalScore(string level = Level_1)
    {
        return GetData(level + KeyTotalScore);
    }

    public static int GetAverageScore(string level = Level_1)
    {
        return GetData(level + KeyAverageScore);
    }

    public static int GetTimeSpent(string level = Level_1)
    {
        return GetData(level + KeyTimeSpent);
    }

    public static int GetLastGamePlayScore()
    {
        return PlayerPrefs.GetInt(KeyLastScore);
    }

    public static int GetLastGamePlayStar()
    {
        return PlayerPrefs.GetInt(KeyLastStar);
    }
}
