using System;
using UnityEngine;
using com.ralvetro.services.Analytics;

/// <summary>
/// Runs the life of a run: the menu, the start (with the first-run tutorial), the game over with
/// its records and revival offer, pause, resume and revival.
/// </summary>
public class GameManager : MonoBehaviour {

	public static GameManager instance;

	public static Action OnGamePlay = delegate{};
	public static Action OnGameOver = delegate{};
	public static Action OnTutorial = delegate{};

	const string KEY_TUTORIAL_DONE = "keyTutorialDone";

	float startTime;

	void Awake () {
		instance = instance == null ? this : instance;
		// Every load of the gameplay scene begins before the run, with time running.
		GlobalData.isInGamePlay = false;
		GlobalData.isInGameOver = false;
		GlobalData.isInTutorial = false;
		GlobalData.isInPause = false;
		Time.timeScale = 1;
	}

	void Start () {
		// Signed in, the player's scores and achievements are reported.
		if (!Social.localUser.authenticated) {
			Social.localUser.Authenticate((bool success) => {});
		}

		// A revival or a replayed tutorial skips the menu and starts the run at once.
		if (GlobalData.disableMenuUI) {
			StartGame();
		}
		else if (Stats.GetGamePlayed() > 0) {
			RateApp.CheckToShowRate();
		}
	}

	void Update () {
		// Android's back key on the menu asks whether to quit.
		if (Input.GetKeyDown(KeyCode.Escape) && !GlobalData.isInGamePlay && !Notification.Notify.isOpened) {
			Notification.Notify.OpenPopUp(string.Empty, string.Empty, Notification.TYPE.EXIT);
		}
	}

	/// <summary>
	/// The menu's tap to play.
	/// </summary>
	public void StartGame () {
		if (GlobalData.isInGamePlay) {
			return;
		}
		GlobalData.isInGamePlay = true;

		// The tutorial is set before OnGamePlay, whose listeners check it, and raised after it, so
		// its prompt replaces the run's counters.
		GlobalData.isInTutorial = !PlayerPrefs.HasKey(KEY_TUTORIAL_DONE);
		OnGamePlay();
		if (GlobalData.isInTutorial) {
			OnTutorial();
		}

		startTime = Time.time;
		AnalyticsService.ReportPlayWithCharacter(PurchaseManager.instance.GetLastPlayerName());
	}

	/// <summary>
	/// A ball reached the recycler. Only the first call of a run counts.
	/// </summary>
	public void GameOver () {
		if (GlobalData.isInGameOver) {
			return;
		}
		GlobalData.isInGameOver = true;
		OnGameOver();

		Stats.UpdateStats(ScoreManager.score, ScoreManager.instance.star, Time.time - startTime);
		LeaderboardService.ReportScore();
		AnalyticsService.ReportScore(ScoreManager.score);
		GreatScoreShare.IsToShowGreatScorePopUp();

		// A revived run is not offered another revival.
		bool isRevivalRun = GlobalData.isInRevival;
		GlobalData.isInRevival = false;

		if (!isRevivalRun && AdExpert.instance.IsVideoAvailable()) {
			Notification.Notify.OpenPopUp(string.Empty, string.Empty, Notification.TYPE.REVIVAL_BY_VIDEO);
		}
		else {
			Navigation.instance.LoadLevel(Navigation.LEVEL.GAMEPLAY);
		}
	}

	public void Pause () {
		if (!GlobalData.isInGamePlay || GlobalData.isInGameOver) {
			return;
		}
		Time.timeScale = 0;
		GlobalData.isInPause = true;
		Notification.Notify.OpenPopUp(string.Empty, string.Empty, Notification.TYPE.PAUSE);
	}

	public void Resume () {
		Time.timeScale = 1;
		GlobalData.isInPause = false;
	}

	/// <summary>
	/// Revives the last run after a video: the gameplay scene loads again and the run goes on from
	/// the last score.
	/// </summary>
	public void ExpertRevival () {
		AdExpert.IsPeriodicVideoRevivalPending = false;

		if (AdExpert.instance.IsVideoAvailable()) {
			AdExpert.instance.ShowVideoAd((bool isWatched) => {
				if (!isWatched) {
					return;
				}
				GlobalData.isInRevival = true;
				GlobalData.isRevivalScene = true;
				GlobalData.disableMenuUI = true;
				Navigation.instance.LoadLevel(Navigation.LEVEL.GAMEPLAY);
			});
		}
		else {
			Notification.Notify.OpenPopUp(Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.oops)), string.Empty, Notification.TYPE.ERROR_REVIVAL);
		}
	}

	/// <summary>
	/// The tutorial's OK: the tutorial is done for good on this device.
	/// </summary>
	public void EndTutorial () {
		PlayerPrefs.SetInt(KEY_TUTORIAL_DONE, 1);
		GlobalData.disableMenuUI = false;
		Navigation.instance.LoadLevel(Navigation.LEVEL.GAMEPLAY);
	}

	/// <summary>
	/// The settings' tutorial button plays the tutorial again.
	/// </summary>
	public void ReplayTutorial () {
		PlayerPrefs.DeleteKey(KEY_TUTORIAL_DONE);
		GlobalData.disableMenuUI = true;
		Navigation.instance.LoadLevel(Navigation.LEVEL.GAMEPLAY);
	}
}
