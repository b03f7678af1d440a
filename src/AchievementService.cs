using UnityEngine;
using System.Runtime.InteropServices;
using UnityEngine.UI;
using Framework;

public class AchievementService : MonoBehaviour
{
    public static AchievementService instance;

	#region
	[DllImport("__Internal")]
	private static extern void _UnlockAchievement(string achievementID, float progress);
	#endregion

	// Use this for initialization
	void Awake()
    {
        instance = (instance == null) ? this : instance;
	}

    void OnEnable()
    {
        ScoreManager.OnScoreIncreased += CheckToUnlockAchievement;
    }

    void OnDisable()
    {
        ScoreManager.OnScoreIncreased -= CheckToUnlockAchievement;
    }

    void CheckToUnlockAchievement()
    {
        if (ScoreManager.score >=25 && ScoreManager.score <= 30)
        {
            UnlockAchievement(ACHIEVEMENT_ID_FOR_SCORE_25, 100f);
        }
        else if (ScoreManager.score >= 50 && ScoreManager.score <= 55)
        {
            UnlockAchievement(ACHIEVEMENT_ID_FOR_SCORE_50, 100f);
        }
        else if (ScoreManager.score >= 100 && ScoreManager.score <= 105)
        {
            UnlockAchievement(ACHIEVEMENT_ID_FOR_SCORE_100, 100f);
        }
        else if (ScoreManager.score >= 200 && ScoreManager.score <= 205)
        {
            UnlockAchievement(ACHIEVEMENT_ID_FOR_SCORE_200, 100f);
        }
        else if (ScoreManager.score >= 500 && ScoreManager.score <= 505)
        {
            UnlockAchievement(ACHIEVEMENT_ID_FOR_SCORE_500, 100f);
        }
    }
    #region ACHIVEMENT UNLOACK

    const string ACHIEVEMENT_ID_FOR_SCORE_25 = "ACHIEVEMENT_ID_SCORE_25_PLACEHOLDER";
    const string ACHIEVEMENT_ID_FOR_SCORE_50 = "ACHIEVEMENT_ID_SCORE_50_PLACEHOLDER";
    const string ACHIEVEMENT_ID_FOR_SCORE_100 = "ACHIEVEMENT_ID_SCORE_100_PLACEHOLDER";
    const string ACHIEVEMENT_ID_FOR_SCORE_200 = "ACHIEVEMENT_ID_SCORE_200_PLACEHOLDER";
    const string ACHIEVEMENT_ID_FOR_SCORE_500 = "ACHIEVEMENT_ID_SCORE_500_PLACEHOLDER";

    public static void UnlockAchievement(string achievementID, float progress = 100f)
    {
        if (Social.localUser.authenticated)
        {
            if (PlayerPrefs.HasKey(achievementID))
                return;
            else
                PlayerPrefs.SetInt(achievementID, 1);
#if UNITY_ANDROID
            // A failed report forgets the key, so the achievement is reported again next time.
            Social.ReportProgress(achievementID, progress, (bool success) => { if (!success) PlayerPrefs.DeleteKey(achievementID); });
#elif UNITY_IOS
		UnlockAchievementIOS(achievementID, progress);
#endif
        }
    }

    private static void UnlockAchievementIOS(string achievementID, float progress)
    {
		_UnlockAchievement(achievementID, progress);
    }

    #endregion   
}
