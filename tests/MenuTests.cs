/*
 * Drives the menu scene through the GameTest harness: each test sets stats or PlayerPrefs first,
 * then loads gameplay or starts a run, feeds taps, clicks and keys through Do, and advances time
 * with Run. It then checks on-screen names and texts, the balance, store ownership, and the
 * recorded analytics, ad and share calls. The helpers below read the screen listing from
 * Program.Show and write the daily-offer stamp.
 */
using System;
using System.Linq;
using Example;
using UnityApp.Ads;
using UnityEngine;
using Xunit;
using Events = UnityEngine.Analytics.Analytics;

/// <summary>The menu: settings, offers, statistics, pop-ups, sharing, analytics and ads.</summary>
public class MenuTests : GameTest
{
	/// <summary>
	/// Each listing line starts with an object's name, then a space and a parenthesis, as in
	/// "not_enough_rubies (540,"; matching on name + " (" keeps "Logo" from matching a longer name
	/// that merely begins with it.
	/// </summary>
	static bool OnScreen(string name) => Program.Show().Any(line => line.StartsWith(name + " ("));

	/// <summary>
	/// A pop-up counts as up only when its image and the shared PopUpCanvas are both shown.
	/// </summary>
	static bool Popup(string image) => Shown(image) && Shown("PopUpCanvas");

	/// <summary>Stores the daily offer's time in the form IncentiveService writes it.</summary>
	static void DailyOfferClaimedHoursAgo(double hours)
	{
		// Fields are joined with underscores and not zero-padded, in local time; a fractional
		// count such as 5.9 hours moves the minutes and seconds too.
		DateTime before = DateTime.Now.AddHours(-hours);
		PlayerPrefs.SetString("keyDailyOfferTime", before.Year + "_" + before.Month + "_" + before.Day + "_" + before.Hour + "_" + before.Minute + "_" + before.Second);
	}

	[Fact]
	public void TappedSettingsSlideInOverTheMenuAndToggleSoundAndMusicAndATapBesideTheButtonsPlays()
	{
		Load(Scenes.GamePlay);
		Run(1);
		Assert.True(OnScreen("Logo"));
		Do("tap Settings");
		Run(1);
		Assert.True(OnScreen("settings"));
		Assert.False(OnScreen("Logo"));

		Do("tap SoundToggle");
		// The sound toggle works through the global AudioListener volume, 0 when off and 1 when
		// on; the music toggle stops the background source instead.
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal("sound_off", Get("SoundToggle").GetComponent<UnityEngine.UI.Image>().sprite.name);
		Do("tap MusicToggle");
		Assert.Equal("music_off", Get("MusicToggle").GetComponent<UnityEngine.UI.Image>().sprite.name);
		Assert.False(SoundManager.instance.sound_Bg.isPlaying);
		Do("tap SoundToggle");
		Assert.Equal(1, AudioListener.volume);

		Do("tap Home");
		Run(1);
		Assert.True(OnScreen("Logo"));
		Assert.False(OnScreen("settings"));
		Assert.False(GlobalData.isInGamePlay);
		// Home alone leaves play stopped; a tap at 540,900, away from the buttons, starts it.
		Do("tap 540 900");
		Assert.True(GlobalData.isInGamePlay);
	}

	[Fact]
	public void TheMenuOffersFirstTimeDailyVideoRubiesAndARandomCharacter()
	{
		// Three games and a seven-hour-old stamp are written before Load, so the scene finds them
		// when it starts.
		Stats.UpdateStats(5, 0, 5);
		Stats.UpdateStats(5, 0, 5);
		Stats.UpdateStats(5, 0, 5);
		DailyOfferClaimedHoursAgo(7);
		Load(Scenes.GamePlay);
		Do("click FirstTimeRuby");
		Do("click DailyRuby");
		Do("click RubyForVideo");
		Run(4);
		// The three offers credit 130 in total; the character purchase below brings 130 down to
		// 30.
		Assert.Equal(130, Balance);
		Assert.Equal("130", TextOf("RubyCount"));
		Assert.False(Shown("FirstTimeRuby"));

		Load(Scenes.GamePlay);
		Assert.False(Shown("FirstTimeRuby"));
		Assert.False(Shown("DailyRuby"));
		Do("click CharacterPurchase");
		Assert.Equal(30, Balance);
		int index = PurchaseManager.instance.GetLastPlayerIndex();
		// Index 0 is the character worn at start, so a nonzero index shows a different one was
		// picked.
		Assert.NotEqual(0, index);
		Assert.True(IStore.IsPurchased("char" + index));
		Run(0.1f);
		Assert.Equal("char" + index, BallManager.instance.ballScripts[0].character.body.holder.GetComponent<MeshFilter>().mesh.name);
		Assert.True(Shown("CharacterPurchaseDone"));
	}

	[Fact]
	public void TheDailyOfferWaitsSixHoursFromItsFirstCheck()
	{
		Load(Scenes.GamePlay);
		// The first load only writes the stamp and shows no offer; a 5.9-hour-old stamp still
		// hides it, while the seven-hour stamp in the test above shows it.
		Assert.False(Shown("DailyRuby"));
		Assert.NotEqual(string.Empty, PlayerPrefs.GetString("keyDailyOfferTime"));

		DailyOfferClaimedHoursAgo(5.9);
		Load(Scenes.GamePlay);
		Assert.False(Shown("DailyRuby"));
	}

	[Fact]
	public void TheSettingsShowBestGamesTotalAverageAndTimeSpent()
	{
		Stats.UpdateStats(100, 0, 65.5f);
		Stats.UpdateStats(51, 0, 30);
		Load(Scenes.GamePlay);
		Do("click Settings");
		Run(1);
		// Best 100; games 2; total 100 + 51 = 151; average 151 / 2 = 75.5 shown as 75; time 65.5 +
		// 30 = 95.5 seconds shown as 1M 35S.
		Assert.Equal(new[] { "100", "2", "151", "75", "1M 35S" },
			new[] { "StatsBest", "StatsGamesPlayed", "StatsTotal", "StatsAverage", "StatsTimeSpent" }.Select(TextOf));
	}

	[Fact]
	public void AfterFiveGamesTheMenuAsksForARatingUntilThePlayerRates()
	{
		for (int i = 0; i < 5; i++) Stats.UpdateStats(5, 0, 5);
		Load(Scenes.GamePlay);
		Run(0.5f);
		// Five games bring the request; No hides it on the next load, five more games bring it
		// back, and Yes stops it even after five more.
		Assert.True(Popup("RateImage"));
		Do("click PopUpNo");
		Run(0.5f);
		Load(Scenes.GamePlay);
		Assert.False(Popup("RateImage"));

		for (int i = 0; i < 5; i++) Stats.UpdateStats(5, 0, 5);
		Load(Scenes.GamePlay);
		Do("click PopUpYes");
		Run(0.5f);
		for (int i = 0; i < 5; i++) Stats.UpdateStats(5, 0, 5);
		Load(Scenes.GamePlay);
		Assert.False(Popup("RateImage"));
	}

	[Fact]
	public void TheBackKeyOnTheMenuAsksToQuitAndAGreatScoreOffersToShare()
	{
		Load(Scenes.GamePlay);
		Do("key back");
		Run(0.5f);
		Assert.True(Popup("ErrorImage"));
		Assert.Equal("Yes", TextOf("PopUpYesText"));
		Do("click PopUpNo");
		Run(0.5f);
		Assert.False(Engine.QuitRequested);
		Do("key back");
		Do("click PopUpYes");
		Run(0.5f);
		Assert.True(Engine.QuitRequested);

		// Setting the pending flag before the load is enough for the menu to open the great-score
		// pop-up.
		GreatScoreShare.isGreatScorePopUpPending = true;
		Load(Scenes.GamePlay);
		Run(0.5f);
		Assert.True(Popup("WowImage"));
		Assert.Equal("Wow! You are doing great!", TextOf("PopUpDescription"));
	}

	[Fact]
	public void ANoRevivalErrorReloadsTheGameplayScene()
	{
		StartRun();
		Notification.Notify.OpenPopUp("Oops!", string.Empty, Notification.TYPE.ERROR_REVIVAL);
		Run(0.5f);
		Do("click PopUpOk");
		Run(0.5f);
		Assert.False(GlobalData.isInGamePlay);
		Assert.False(Popup("ErrorImage"));
	}

	[Fact]
	public void SharingAsksForTheStoragePermissionOnceThenSharesOncePerPressAfterReloads()
	{
		Stats.UpdateStats(42, 0, 5);
		// Two taps give two shares, each carrying the best score, 42, with the rate link appended.
		Load(Scenes.GamePlay);
		Load(Scenes.GamePlay);
		Load(Scenes.GamePlay);
		Run(1);
		Do("tap Share");
		Do("tap Share");
		Assert.Equal(2, NativeActivity.Shared.Count);
		Assert.Equal("I just managed a score of 42 meters! Can you beat it? " + CONSTANT.RATE_URL, NativeActivity.Shared[0]);
		Assert.True(NativeActivity.IsPermitted(AndroidPermission.WRITE_EXTERNAL_STORAGE));
	}

	[Fact]
	public void ARunReportsTheCharacterItIsPlayedWithAndItsScoreRange()
	{
		StartRun();
		Play(5);
		int score = ScoreManager.score;
		FallToGameOver();
		Assert.Contains(Events.Events, e => e.name == "Played_With_Character_" && (string)e.data["name"] == "char0");
		// The range is the score rounded up to the next ten: a score of 7 gives 7 / 10 * 10 + 10 =
		// 10, and an exact 40 gives 50.
		Assert.Contains(Events.Events, e => e.name == "Score_Ranges" && (string)e.data["range"] == "score_" + (score / 10 * 10 + 10));
	}

	[Fact]
	public void ScoreRangesRoundUpToTheNextTenAndStopAtTheThreshold()
	{
		com.ralvetro.services.Analytics.AnalyticsService.ReportScore(37);
		com.ralvetro.services.Analytics.AnalyticsService.ReportScore(40);
		com.ralvetro.services.Analytics.AnalyticsService.ReportScore(2000);
		com.ralvetro.services.Analytics.AnalyticsService.Report("Facebook_Logged_In");
		com.ralvetro.services.Analytics.AnalyticsService.Report("Facebook_Logged_In");
		// 37 reports score_40 and 40 reports score_50; 2000 reports Score_Above_Threshold with no
		// data, and the second Facebook_Logged_In adds no event.
		Assert.Equal(new[] { "Score_Ranges score_40", "Score_Ranges score_50", "Score_Above_Threshold ", "Facebook_Logged_In " },
			Events.Events.Select(e => e.name + " " + string.Join(",", e.data.Values)));
	}

	[Fact]
	public void AnInterstitialFollowsEachRunAndTheBannerShowsAtStart()
	{
		StartRun();
		Assert.Equal(new[] { "banner" }, AdManager.Shown);
		EndRun();
		Assert.Equal(new[] { "banner", "interstitial" }, AdManager.Shown);
		Assert.False(AdExpert.IsInterstitialAdPending);
	}
}
