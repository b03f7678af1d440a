/*
 * Posts scores to a leaderboard through Unity's Social API, and only when the local user is signed
 * in; otherwise nothing is sent. The completion callbacks ignore success, and the parameterless
 * overload sends ScoreManager.score to LEADERBOARD_ID.
 */
using UnityEngine;
using GooglePlayGames;

using UnityEngine.SocialPlatforms;


public class LeaderboardService : MonoBehaviour {

	public const string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";

    public static void ReportScore(int score, string leaderboardID) {
        if (Social.localUser.authenticated) {
            Social.ReportScore(score, leaderboardID, (bool success) => {

            });
        }
    }

    public static void ReportScore() {
        if (Social.localUser.authenticated) {
            Social.ReportScore(ScoreManager.score, LEADERBOARD_ID, (bool success) => {

            });
        }
    }
}
