using UnityEngine;

/// <summary>
/// Asks for a store rating once enough games were played; a refusal asks again some games later,
/// and rating stops the questions.
/// </summary>
public static class RateApp {

	const string KEY_RATED = "keyRated";
	const string KEY_NEXT_RATE_GAME = "keyNextRateGame";
	const int GAMES_BETWEEN_QUESTIONS = 5;

	public static void Rate () {
		PlayerPrefs.SetInt(KEY_RATED, 1);
		Application.OpenURL(CONSTANT.RATE_URL);
	}

	public static void IncreaseRateGamePlay () {
		PlayerPrefs.SetInt(KEY_NEXT_RATE_GAME, Stats.GetGamePlayed() + GAMES_BETWEEN_QUESTIONS);
	}

	public static void CheckToShowRate () {
		if (PlayerPrefs.HasKey(KEY_RATED)) {
			return;
		}
		if (Stats.GetGamePlayed() >= PlayerPrefs.GetInt(KEY_NEXT_RATE_GAME, GAMES_BETWEEN_QUESTIONS)) {
			Notification.Notify.OpenPopUp(string.Empty, string.Empty, Notification.TYPE.RATE);
		}
	}
}
