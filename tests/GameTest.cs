using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Example;
using Facebook.Unity;
using Soomla.Store;
using UnityApp.Ads;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a new install: the engine, PlayerPrefs and the services' state are cleared,
/// Random is seeded, and the host's scenes are registered.
/// </summary>
public abstract class GameTest : IDisposable
{
	static GameTest()
	{
		Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Path.Combine(Path.GetTempPath(), "playerprefs-tests.json"));
		Program.RegisterScenes();
	}

	protected GameTest()
	{
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		UnityEngine.Random.InitState(7);
		SoomlaStore.Reset();
		typeof(IStoreEvents).GetField("isRestoreTransactionInitialized", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
		Social.Reset();
		FB.Reset();
		AdManager.Reset();
		NativeActivity.Reset();
		UnityEngine.Analytics.Analytics.Events.Clear();
		GlobalData.disableMenuUI = GlobalData.isInRevival = GlobalData.isRevivalScene = false;
		AdExpert.isVideoAdPending = AdExpert.IsInterstitialAdPending = AdExpert.IsPeriodicVideoRevivalPending = false;
		GreatScoreShare.isGreatScorePopUpPending = false;
		Localize.Instance.ChangeLanguage("English");
	}

	TextWriter console;

	/// <summary>From here on what the game logs is kept in the returned writer, not printed; Dispose prints again.</summary>
	protected StringWriter CaptureLog()
	{
		console ??= Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		return log;
	}

	/// <summary>No script threw while the test ran.</summary>
	public void Dispose()
	{
		if (console != null) Console.SetOut(console);
		Assert.Empty(Engine.Errors);
	}

	protected const string TutorialDone = "keyTutorialDone";

	/// <summary>Loads a scene as the program does and runs its first frame.</summary>
	protected static void Load(int scene)
	{
		Engine.LoadScene(scene);
		Engine.Frame();
	}

	protected static void Run(float seconds) => Engine.Run(seconds);

	protected static void Do(string command) => Program.Command(command);

	protected static GameObject Get(string name) => Program.Find(name) ?? throw new InvalidOperationException("No " + name);

	protected static string TextOf(string name) => Get(name).GetComponent<Text>().text;

	protected static bool Shown(string name) => Program.Find(name) != null;

	protected static T Field<T>(object target, string name) =>
		(T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);

	protected static int Balance => PlayerPrefs.GetInt(IStoreIDS.VIRTUAL_CURRENCY);

	/// <summary>Loads the menu with the tutorial already done and taps to play.</summary>
	protected static void StartRun()
	{
		PlayerPrefs.SetInt(TutorialDone, 1);
		Load(Scenes.GamePlay);
		Do("tap 540 900");
	}

	/// <summary>Runs frames until the balls have fallen into the recycler.</summary>
	protected static void FallToGameOver()
	{
		for (int i = 0; i < 900 && !GlobalData.isInGameOver; i++) Engine.Frame();
	}

	/// <summary>Ends the run by letting the balls fall, then refuses the revival.</summary>
	protected static void EndRun()
	{
		FallToGameOver();
		Do("click PopUpNo");
		Run(1);
	}

	protected static Slice[] Slices => Engine.SceneObjects.Select(go => go.GetComponent<Slice>()).Where(s => s != null).ToArray();

	static SlicePosition Pillar(BallPosition position) =>
		position == BallPosition.Left ? SlicePosition.Left : position == BallPosition.Right ? SlicePosition.Right : SlicePosition.Middle;

	/// <summary>Taps the slice of a pillar whose top is closest to, and below, the height.</summary>
	protected static Slice TapSliceBelow(SlicePosition pillar, float y)
	{
		Slice slice = Slices.Where(s => s.slicePosition == pillar && !s.isToRotateAndFall && !s.isSliceHidden && s.transform.position.y < y)
			.OrderByDescending(s => s.transform.position.y).First();
		Engine.Tap(Engine.ScreenPosition(slice.components.Find("Collider").gameObject));
		Engine.Frame();
		Engine.Frame();
		return slice;
	}

	/// <summary>Taps the slice of the pickup's pillar just below it, so that the pickup falls on it.</summary>
	protected static void CatchOnSlice(Transform pickup)
	{
		float x = pickup.position.x;
		TapSliceBelow(x < -1 ? SlicePosition.Left : x < 1 ? SlicePosition.Middle : SlicePosition.Right, pickup.position.y - 1);
	}

	/// <summary>Runs frames until the recycler has put the pickup back in its pool.</summary>
	protected static void RunUntilRecycled(GameObject pickup)
	{
		for (int i = 0; i < 1200 && pickup.activeSelf; i++) Engine.Frame();
	}

	/// <summary>Plays as a player would: while the first ball falls, taps the slice of its pillar about two units below it.</summary>
	protected static void Play(float seconds)
	{
		Ball ball = BallManager.instance.ballScripts[0];
		for (int frame = 0; frame < seconds * 60 && !GlobalData.isInGameOver; frame++)
		{
			bool falling = !ball.isJumpingUp && (!ball.isToJump || ball.isJumpingDown);
			SlicePosition pillar = Pillar(ball.ballPosition);
			bool caught = Slices.Any(s => s.isOutSide && s.slicePosition == pillar && s.transform.position.y < ball.transform.position.y
				&& s.transform.position.y > ball.transform.position.y - 4 && !s.isToRotateAndFall);
			if (falling && !caught) TapSliceBelow(pillar, ball.transform.position.y - 2);
			else Engine.Frame();
		}
	}
}
