/*
 * Keeps the balls in parallel script and transform arrays indexed 0 to 2, reports heights of balls
 * that have jumped, latches the first jump, and starts and stops the boost on every active ball
 * together, along with the camera.
 */
using UnityEngine;

public class BallManager : MonoBehaviour {

	public static BallManager instance;

	public Ball[] ballScripts;
	public Transform[] ballTransforms;

	public int numberOfBalls;
	public bool isAnyBallJumped;

	public bool isBoosting;

	private void Awake() {
		instance = (instance == null) ? this : instance;
		numberOfBalls = ballTransforms.Length;
	}

	public bool IsAnyPowerUpActive () {
		return isBoosting;
	}

	public float MaxHeightInActiveBalls () {		
		// Counts only balls that have jumped and uses world y; it starts at 0, so with none it
		// returns 0.
		float height = 0;

		for (int i=0; i<numberOfBalls; i++) {
			if (ballScripts[i].isBallJumped) {
				if (ballTransforms[i].position.y > height)	 
					height = ballTransforms[i].position.y;	
			}
		}

		return height;
	}

	public float MinHeightInActiveBalls () {		
		float height = 99999;

		for (int i=0; i<numberOfBalls; i++) {
			if (ballScripts[i].isBallJumped) {
				if (ballTransforms[i].position.y < height)	 
					height = ballTransforms[i].position.y;	
			}
		}

		return height;
	}

	void CheckIfAnyBallJumped () {

		for (int i=0; i<numberOfBalls; i++) {
			if (ballScripts[i].isBallJumped) {
				isAnyBallJumped = true;
			}
		}
	}

	private void Update() {

		if (!GlobalData.isInGamePlay || GlobalData.isInGameOver) {
			return;
		}

		// Once set, the flag is not cleared here, so the check stops.
		if (!isAnyBallJumped) {
			CheckIfAnyBallJumped();
		}

	}

	public void BoostStart () {
		if (isBoosting) {
			return;
		}
		isBoosting = true;
		// The guard keeps a second call from restarting the boost. Balls are stacked 0.2 apart: a
		// base of 12 gives 12, 12.2 and 12.4.
		float height = MaxHeightInActiveBalls () + BoostManager.boostAmount;
		if (ballTransforms[0].gameObject.activeInHierarchy) {
			ballScripts[0].StartBoost(height, BallPosition.Left);
		}
		if (ballTransforms[1].gameObject.activeInHierarchy) {
			ballScripts[1].StartBoost(height + 0.2f, BallPosition.Middle_Left);
		}
		if (ballTransforms[2].gameObject.activeInHierarchy) {
			ballScripts[2].StartBoost(height + 0.4f, BallPosition.Right);
		}
		CameraFollow.instance.StartBoostFollow(height);
	}

	public void BoostStop () {
		// Every ball's DoingBoost calls this when it ends; the guard lets only the first call end
		// the boost.
		if (!isBoosting) {
			return;
		}
		isBoosting = false;
		if (ballTransforms[0].gameObject.activeInHierarchy) {
			ballScripts[0].BoostEnd();
		}
		if (ballTransforms[1].gameObject.activeInHierarchy) {
			ballScripts[1].BoostEnd();
		}
		if (ballTransforms[2].gameObject.activeInHierarchy) {
			ballScripts[2].BoostEnd();
		}

		CameraFollow.instance.EndBoostFollow();
	}

	public void UpdateCharacters () {
		ballScripts[0].UpdateCharacter();
		ballScripts[1].UpdateCharacter();
		ballScripts[2].UpdateCharacter();
	}
}
