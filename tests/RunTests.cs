/*
 * Exercises the run itself: tests start a run or load gameplay, advance time with Run, Play or
 * Engine.Frame, and sometimes set ScoreManager.score directly to jump to a height. Several checks
 * pair that score change with a call such as Frame, GetJumpHeight or Reposition, because the
 * change they check shows only after that call. The rest read the ball, difficulty, pickup,
 * marker, theme and stats objects.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The run: playing, the tutorial, pickups, pause, revival and the rules beneath them.</summary>
public class RunTests : GameTest
{
	[Fact]
	public void ARunClimbsScoresByHeightAndEndsOnTheMenuWithItsScores()
	{
		StartRun();
		Play(20);
		Assert.True(ScoreManager.score > 10);
		EndRun();

		// After EndRun the menu shows Stats' last score as both Score and Best, with an m suffix.
		int last = Stats.GetLastGamePlayScore();
		Assert.True(last > 10);
		Assert.Equal("Score " + last + "m", TextOf("Score"));
		Assert.Equal("Best " + last + "m", TextOf("Best"));
		Assert.Equal(1, Stats.GetGamePlayed());
	}

	[Fact]
	public void TheFirstRunFreezesTheBallUntilTheHandsSliceIsTappedAndOkEndsTheTutorial()
	{
		Load(Scenes.GamePlay);
		// On the first run this tap enters the tutorial, which freezes the ball until the Hand is
		// tapped; that tap slides a slice out and the ball jumps within a second.
		Do("tap 540 900");
		Run(1.5f);
		Ball ball = BallManager.instance.ballScripts[0];
		Assert.True(GlobalData.isInTutorial);
		Assert.True(ball.isBallFrozen);
		Assert.True(Shown("Hand"));

		Do("tap Hand");
		Assert.False(Shown("Hand"));
		Assert.False(ball.isBallFrozen);
		Assert.Contains(Slices, s => s.isOutSide);
		Run(1);
		Assert.True(ball.isBallJumped);

		Do("click TutorialOk");
		Run(0.5f);
		Do("tap 540 900");
		Assert.True(GlobalData.isInGamePlay);
		Assert.False(GlobalData.isInTutorial);
	}

	[Fact]
	public void ARubyThatFallsOnASlidOutSliceIsCreditedAndShowsAgainAtTheNextDrop()
	{
		StartRun();
		// Raising the score to 60 and running one frame drops a ruby; the first active one is then
		// caught on a slid-out slice.
		ScoreManager.score = 60;
		Engine.Frame();
		Ruby ruby = Engine.SceneObjects.Select(go => go.GetComponent<Ruby>()).First(r => r != null && r.gameObject.activeSelf);
		CatchOnSlice(ruby.transform);
		Run(1);

		Assert.Equal(1, Balance);
		Assert.Equal("1", TextOf("GamePlayRuby"));
		// The caught gem credits one ruby and hides its visible parts while its object stays
		// active for the pool.
		Assert.False(ruby.components.activeSelf);

		// The recycler puts the gem back in the pool, and the next drop shows it again.
		RunUntilRecycled(ruby.gameObject);
		// Another 60 meters brings the next drop, which reuses the same object with its parts
		// shown and its particle hidden.
		ScoreManager.score += 60;
		Engine.Frame();
		Assert.True(ruby.gameObject.activeSelf);
		Assert.True(ruby.components.activeSelf);
		Assert.False(ruby.particle.activeSelf);
	}

	[Fact]
	public void ABoostLiftsEveryActiveBallTwentyFiveAboveTheHighestAndSetsItsDistanceBack()
	{
		StartRun();
		Play(3);
		BallManager balls = BallManager.instance;
		float top = balls.MaxHeightInActiveBalls();
		balls.BoostStart();
		Run(2.2f);
		Assert.False(balls.isBoosting);
		// Each boosted ball ends between 24 and 25 above the height that was highest when the
		// boost began, and is set to free-fall afterwards.
		Assert.InRange(balls.ballTransforms[0].position.y, top + 24, top + 25);
		Assert.True(balls.ballScripts[0].isToFreeFallAfterBoost);
		// The lane-difficulty distance stays 25 behind the score.
		Assert.Equal(ScoreManager.score - 25, balls.ballScripts[0].distanceTravelled);

		// A collected boost pickup goes back to the pool and shows again at the next drop.
		BoostManager.instance.DropBoost();
		// The boost pickup follows the ruby's pool rule: caught, it starts a boost; recycled, the
		// next DropBoost reuses it with the particle hidden.
		Boost boost = Engine.SceneObjects.Select(go => go.GetComponent<Boost>()).First(b => b != null && b.gameObject.activeSelf);
		CatchOnSlice(boost.transform);
		Run(1);
		Assert.True(balls.isBoosting);
		RunUntilRecycled(boost.gameObject);
		BoostManager.instance.DropBoost();
		Assert.True(boost.gameObject.activeSelf);
		Assert.True(boost.components.activeSelf);
		Assert.False(boost.particle.activeSelf);
	}

	[Fact]
	public void ANewBestIsCelebratedOnceButTheFirstBestOnlyRecorded()
	{
		// The first best, 30, is stored without the badge; 45 beats it, shows the badge and stores
		// 45 as the push tag, and a plain reload hides the badge again.
		Stats.UpdateStats(30, 0, 10);
		Load(Scenes.GamePlay);
		Assert.False(Shown("BestBadge"));

		Stats.UpdateStats(45, 0, 10);
		Load(Scenes.GamePlay);
		Run(0.5f);
		Assert.True(Shown("BestBadge"));
		Assert.True(Shown("NewBestText"));
		Assert.Equal(45, PlayerPrefs.GetInt("pushTagPlayerExpertise"));

		Load(Scenes.GamePlay);
		Assert.False(Shown("BestBadge"));
	}

	[Fact]
	public void PauseStopsTheRunAndResumeGoesOn()
	{
		StartRun();
		Run(0.3f);
		Do("click Pause");
		float y = BallManager.instance.ballTransforms[0].position.y;
		Run(1);
		Assert.Equal(0, Time.timeScale);
		Assert.True(GlobalData.isInPause);
		Assert.True(Shown("PauseImage"));
		// At time scale 0 the ball's height stays exactly the same across a second of frames;
		// after Ok it falls again, so its height ends lower.
		Assert.Equal(y, BallManager.instance.ballTransforms[0].position.y);

		Do("click PopUpOk");
		Run(0.5f);
		Assert.Equal(1, Time.timeScale);
		Assert.False(GlobalData.isInPause);
		Assert.True(BallManager.instance.ballTransforms[0].position.y < y);
	}

	[Fact]
	public void ARefusedRevivalCountsDownToTheMenuWhoseButtonRevivesTheRunFromItsScore()
	{
		StartRun();
		Play(8);
		FallToGameOver();
		int last = ScoreManager.score;
		Assert.True(Shown("VideoRevivalImage"));
		// Left unanswered for six seconds, the video revival offer gives way to the menu, whose
		// revival button restarts play with the revival flag set and the score climbing past the
		// old one.
		Run(6);
		Assert.True(Shown("RevivalButton"));
		Assert.False(GlobalData.isInGamePlay);

		Do("tap RevivalButton");
		Run(0.1f);
		Assert.True(GlobalData.isInRevival);
		Assert.True(GlobalData.isInGamePlay);
		Play(2);
		Assert.True(ScoreManager.score > last);
	}

	[Fact]
	public void ScoresReachAchievementsOnceAndTheRunsScoreTheLeaderboard()
	{
		StartRun();
		Play(25);
		Assert.True(ScoreManager.score >= 30);
		EndRun();

		// Single checks the 25-meter achievement is reported once although the run passes 30; the
		// leaderboard gets the last score as a long.
		Assert.Single(Social.ReportedProgress, p => p.achievement == "ACHIEVEMENT_ID_SCORE_25_PLACEHOLDER");
		Assert.Contains((LeaderboardService.LEADERBOARD_ID, (long)Stats.GetLastGamePlayScore()), Social.ReportedScores);
	}

	[Fact]
	public void JumpsGrowHigherAndShorterWithTheScoreAndBallsJoinPastTwoAndFourHundred()
	{
		StartRun();
		// At score 0 a jump lasts 1.5 and rises 5; at 26 it is 1.4625 and 5.375; at 3201 the test
		// expects 1.2 and 8.
		Assert.Equal(1.5f, Difficulty.GetJumpDuration());
		Assert.Equal(5f, Difficulty.GetJumpHeight());
		ScoreManager.score = 26;
		Assert.Equal(1.4625f, Difficulty.GetJumpDuration());
		Assert.Equal(5.375f, Difficulty.GetJumpHeight());
		GameObject second = BallManager.instance.ballTransforms[1].gameObject;
		GameObject third = BallManager.instance.ballTransforms[2].gameObject;
		Assert.False(second.activeSelf);

		ScoreManager.score = 3201;
		Assert.Equal(1.2f, Difficulty.GetJumpDuration());
		Assert.Equal(8f, Difficulty.GetJumpHeight());
		// Reading the values at 3201 activates the second ball, already jumping, but not the
		// third; one more GetJumpHeight call adds it, giving three.
		Assert.True(second.activeSelf);
		Assert.False(third.activeSelf);
		Assert.True(BallManager.instance.ballScripts[1].isBallJumped);
		Difficulty.GetJumpHeight();
		Assert.True(third.activeSelf);
		Assert.Equal(3, Difficulty.instance.numberOfActiveBalls);
	}

	[Fact]
	public void LaneChangesFollowTheDistanceBands()
	{
		StartRun();
		Difficulty difficulty = Difficulty.instance;
		bool change = false, doubleLane = false;
		for (int i = 0; i < 200; i++)
		{
			// Over 200 tries, distance 10 never yields a double-lane jump and 700 always yields a
			// lane change.
			difficulty.SetLaneJumpProperties(ref change, ref doubleLane, 10);
			Assert.False(doubleLane);
			difficulty.SetLaneJumpProperties(ref change, ref doubleLane, 700);
			Assert.True(change);
		}

		Ball ball = BallManager.instance.ballScripts[0];
		var reached = new System.Collections.Generic.HashSet<BallPosition>();
		for (int i = 0; i < 100; i++)
		{
			// Each try resets the ball to the left lane at distance 700 and clears isJumpingUp so
			// DoJump runs again; over 100 tries it lands only on Middle_Right or Right, and both
			// occur.
			ball.ballPosition = BallPosition.Left;
			ball.distanceTravelled = 700;
			ball.isJumpingUp = false;
			ball.DoJump();
			reached.Add(ball.ballPosition);
		}
		Assert.Equal(new[] { BallPosition.Middle_Right, BallPosition.Right }, reached.OrderBy(p => p));
	}

	[Fact]
	public void TheMeterMarkerClimbsByTwentyFiveThenFiftyThenHundreds()
	{
		Load(Scenes.GamePlay);
		MeterMarker marker = MeterMarker.instance;
		Assert.Equal("25 METERS", marker.textMesh.text);
		var heights = new System.Collections.Generic.List<string>();
		for (int i = 0; i < 4; i++)
		{
			// Each step marks the left slice hidden before Reposition, which clears the mark; the
			// label goes 25, 50, 100, 200, 300, and its y position equals the meter value.
			marker.left.alreadyHiddenSlice = true;
			marker.Reposition();
			heights.Add(marker.textMesh.text + "@" + marker.components.transform.localPosition.y);
		}
		Assert.Equal(new[] { "50 Meters@50", "100 Meters@100", "200 Meters@200", "300 Meters@300" }, heights);
		Assert.False(marker.left.alreadyHiddenSlice);
	}

	[Fact]
	public void SlicesFallAwayTheMarkerClimbsPastTheViewAndTheThemeAdvancesAtGameOver()
	{
		StartRun();
		int theme = ThemeManager.themeIndex;
		Play(20);
		Assert.True(ScoreManager.score > 40);
		Assert.Contains(Slices, s => s.isToRotateAndFall);
		Assert.Equal("50 Meters", MeterMarker.instance.textMesh.text);
		Assert.Contains(Slices, s => s.isSliceHidden && s.transform.position.y == 50);
		EndRun();
		// EndRun advances the theme by one, wrapping from index 9 back to 0.
		Assert.Equal((theme + 1) % 10, ThemeManager.themeIndex);
	}

	[Fact]
	public void StatsAddUpAverageWithTruncationAndKeepTheBest()
	{
		// Best 100; games 3; total 100 + 50 + 100 = 250; average 250 / 3 = 83.3 truncated to 83;
		// time 61.9 + 30 + 10 = 101.9 truncated to 101; the last game's star, 1, is kept.
		Stats.UpdateStats(100, 2, 61.9f);
		Stats.UpdateStats(50, 0, 30);
		Stats.UpdateStats(100, 1, 10);
		Assert.Equal(100, Stats.GetBestScore());
		Assert.Equal(3, Stats.GetGamePlayed());
		Assert.Equal(250, Stats.GetTotalScore());
		Assert.Equal(83, Stats.GetAverageScore());
		Assert.Equal(101, Stats.GetTimeSpent());
		Assert.Equal(1, Stats.GetLastGamePlayStar());
	}
}
