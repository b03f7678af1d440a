/*
 * Sets difficulty from score and from the distance a ball has travelled. Jump duration and height
 * come from score bands, the height lookup also brings in the second and third ball, and each
 * jump's lane change is rolled from distance bands. Start reads the ball references from
 * BallManager.instance, which BallManager's Awake assigns.
 */
using System;
using UnityEngine;

public class Difficulty : MonoBehaviour {

	public static Difficulty instance;

	/// <summary>
	/// Rises by one as each extra ball is enabled.
	/// </summary>
	public int numberOfActiveBalls = 1;

	GameObject firstBall, secondBall, thirdBall;
	Ball firstBallScript, secondBallScript, thirdBallScript;

	bool isSecondBallEnabled, isThirdBallEnabled;

	private void Awake() {
		instance = (instance == null) ? this : instance;
	}

	// Use this for initialization
	void Start () {
		firstBall = BallManager.instance.ballTransforms[0].gameObject;
		firstBallScript = BallManager.instance.ballScripts[0];

		secondBall = BallManager.instance.ballTransforms[1].gameObject;
		secondBallScript = BallManager.instance.ballScripts[1];

		thirdBall = BallManager.instance.ballTransforms[2].gameObject;
		thirdBallScript = BallManager.instance.ballScripts[2];
	}

	public static float GetJumpDuration () {

		int score = ScoreManager.score;

		// The bands double from 25 to 3200, and each band shortens the jump by 0.0375 seconds.
		// Example: a score of 300 is above 200, so 1.35.
		if (score > 3200)
			return 1.2f;
		else if (score > 1600)
			return 1.2375f;
		else if (score > 800)
			return 1.275f;
		else if (score > 400)
			return 1.3125f;
		else if (score > 200)
			return 1.35f;
		else if (score > 100)
			return 1.3875f;
		else if (score > 50)
			return 1.425f;
		else if (score > 25)
			return 1.4625f;
		else
			return 1.5f;
	}

	public static float GetJumpHeight () {
		int score = ScoreManager.score;

		// Called on every jump after a ball's first, this is what adds balls as the score grows.
		instance.CheckToEnableBall ();

		// Each band adds 0.375 height; a score of 300 gives 6.5. A score on a boundary falls in
		// the lower band: 200 gives 6.125.
		if (score > 3200)
			return 8f;
		else if (score > 1600)
			return 7.625f;
		else if (score > 800)
			return 7.25f;
		else if (score > 400)
			return 6.875f;
		else if (score > 200)
			return 6.5f;
		else if (score > 100)
			return 6.125f;
		else if (score > 50)
			return 5.75f;
		else if (score > 25)
			return 5.375f;
		else
			return 5f;
	}

	void CheckToEnableBall () {
		int score = ScoreManager.score;

		// Because this is an else-if, any score above 200 takes the first branch while the second
		// ball is off, so the third ball can appear only on a later call.
		if (score > 200 && !isSecondBallEnabled) {
			CheckToEnableSecondBall ();
		}
		else if (score > 400 && !isThirdBallEnabled) {
			CheckToEnableThirdBall ();
		}
	}

	void CheckToEnableSecondBall () {
		if (isSecondBallEnabled) {
			return;
		}

		isSecondBallEnabled = true;
		numberOfActiveBalls ++;

		// The clone starts at the ball ahead of it, in the same lane, and jumps at once. On a ball
		// that has not jumped before, DoJump skips the Difficulty lookups, so it does not re-enter
		// this check.
		secondBall.transform.position = firstBall.transform.position;
		secondBallScript.ballPosition = firstBallScript.ballPosition;

		secondBall.SetActive (true);
		secondBallScript.DoJump ();

		SoundManager.instance.PlaySound (SoundManager.instance.sound_clone);
	}

	void CheckToEnableThirdBall () {
		if (isThirdBallEnabled) {
			return;
		}

		isThirdBallEnabled = true;
		numberOfActiveBalls ++;

		thirdBall.transform.position = secondBall.transform.position;
		thirdBallScript.ballPosition = secondBallScript.ballPosition;

		thirdBall.SetActive (true);
		thirdBallScript.DoJump ();

		SoundManager.instance.PlaySound (SoundManager.instance.sound_clone);
	}

	public void SetLaneJumpProperties (ref bool isToChangeLane, ref bool isToJumpDoubleLane, int metersTravelled) {

		// iRand is 0 to 99, so each threshold is a percentage. Straight/single/double chances by
		// distance: under 25, 50/50/0; 25 to 49, 30/70/0; 50 to 99, 20/80/0; 100 to 199, 10/70/20;
		// 200 to 299, 10/60/30; 300 to 399, 10/50/40; 400 to 499, 10/45/45; 500 to 599, 5/50/45;
		// 600 on, 0/50/50. Negative distances fall in the first band.
		int iRand = UnityEngine.Random.Range (0, 100);

		if (metersTravelled < 25) {

			if (iRand < 50) {
				StraightJump (ref isToChangeLane, ref isToJumpDoubleLane);
			}

			else {
				SingleJump (ref isToChangeLane, ref isToJumpDoubleLane);
			}
		}

		else if (metersTravelled >= 25 && metersTravelled < 50) {

			if (iRand < 30) {
				StraightJump (ref isToChangeLane, ref isToJumpDoubleLane);
			}

			else {
				SingleJump (ref isToChangeLane, ref isToJumpDoubleLane);
			}
		}

		else if (metersTravelled >= 50 && metersTravelled < 100) {

			if (iRand < 20) {
				StraightJump (ref isToChangeLane, ref isToJumpDoubleLane);
			}

			else {
				SingleJump (ref isToChangeLane, ref isToJumpDoubleLane);
			}
		}

		else if (metersTravelled >= 100 && metersTravelled < 200) {

			if (iRand < 10) {
				StraightJump (ref isToChangeLane, ref isToJumpDoubleLane);
			}

			else if (iRand >= 10 && iRand < 80) {
				SingleJump (ref isToChangeLane, ref isToJumpDoubleLane);
			}

			else {
				// Example: 150 travelled and an iRand of 85 is past 80, so a double-lane jump.
				DoubleJump (ref isToChangeLane, ref isToJumpDoubleLane);
			}
		}

		else if (metersTravelled >= 200 && metersTravelled < 300) {

			if (iRand < 10) {
				StraightJump (ref isToChangeLane, ref isToJumpDoubleLane);
			}

			else if (iRand >= 10 && iRand < 70) {
				SingleJump (ref isToChangeLane, ref isToJumpDoubleLane);
			}

			else {
				DoubleJump (ref isToChangeLane, ref isToJumpDoubleLane);
			}
		}

		else if (metersTravelled >= 300 && metersTravelled < 400) {

			if (iRand < 10) {
				StraightJump (ref isToChangeLane, ref isToJumpDoubleLane);
			}

			else if (iRand >= 10 && iRand < 60) {
				SingleJump (ref isToChangeLane, ref isToJumpDoubleLane);
			}

			else {
				DoubleJump (ref isToChangeLane, ref isToJumpDoubleLane);
			}
		}

		else if (metersTravelled >= 400 && metersTravelled < 500) {

			if (iRand < 10) {
				StraightJump (ref isToChangeLane, ref isToJumpDoubleLane);
			}

			else if (iRand >= 10 && iRand < 55) {
				SingleJump (ref isToChangeLane, ref isToJumpDoubleLane);
			}

			else {
				DoubleJump (ref isToChangeLane, ref isToJumpDoubleLane);
			}
		}

		else if (metersTravelled >= 500 && metersTravelled < 600) {

			if (iRand < 5) {
				StraightJump (ref isToChangeLane, ref isToJumpDoubleLane);
			}

			else if (iRand >= 5 && iRand < 55) {
				SingleJump (ref isToChangeLane, ref isToJumpDoubleLane);
			}

			else {
				DoubleJump (ref isToChangeLane, ref isToJumpDoubleLane);
			}
		}

		else if (metersTravelled >= 600) {

			if (iRand < 50) {
				SingleJump (ref isToChangeLane, ref isToJumpDoubleLane);
			}

			else {
				DoubleJump (ref isToChangeLane, ref isToJumpDoubleLane);
			}
		}

	}

	/// <summary>
	/// The three helpers set the two flags that Ball reads: no lane change, one lane, or possibly
	/// two.
	/// </summary>
	public void StraightJump (ref bool isToChangeLane, ref bool isToJumpDoubleLane) {
		isToChangeLane = false;
		isToJumpDoubleLane = false;
	}

	public void SingleJump (ref bool isToChangeLane, ref bool isToJumpDoubleLane) {
		isToChangeLane = true;
		isToJumpDoubleLane = false;
	}

	public void DoubleJump (ref bool isToChangeLane, ref bool isToJumpDoubleLane) {
		isToChangeLane = true;
		isToJumpDoubleLane = true;
	}

}
