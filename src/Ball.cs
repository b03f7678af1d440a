/*
 * Drives one bouncing ball each frame. While a jump is active it follows a sine arc from its
 * take-off point toward a lane target; otherwise it sinks at a speed chosen by game state. A short
 * downward raycast that meets a slice which is not falling bounces that slice and starts a new
 * jump. Each jump takes its height, duration and lane move from Difficulty, using the distance
 * counted since spwanedAtDistance. During a boost Update leaves the ball alone and a coroutine
 * lifts it, until BallManager calls BoostEnd.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Ball : MonoBehaviour {
	
	public LayerMask layerMask;
	public BallPosition ballPosition;
	public BallNumber ballNumber;

	[Header ("Jump Properties")]
	public float jumpSpeed = 1f;
	public float jumpHeight = 5f;
	public float jumpDuration = 1.5f;

	[Header("Lane Properties")]
	public bool isToChangeLane;
	public bool isToJumpDoubleLane;

	float jumpTime;
	float jumpDeltaX, jumpDeltaY;

	Vector3 jumpStartPos, jumpTargetPos;

	[Header("Jump Target")]
	Vector3 leftTargetPos = new Vector3(-2, 0, -2);
	Vector3 middleTargetPos_Left = new Vector3(0, 0, -2);
	Vector3 middleTargetPos_Right = new Vector3(0.8f, 0, -2);
	Vector3 rightTargetPos = new Vector3(2.5f, 0, -2);

	[Header("Jump Flags")]
	public bool isToJump;
	public bool isJumpingUp;
	public bool isJumpingDown;

	[Header("FreeFall")]
	public bool isBallJumped;
	/// <summary>
	/// Sink speeds in units per second, picked in FreeFall: before the first jump, normally, and
	/// after a boost.
	/// </summary>
	float initFreeFallVelocityY = 4.5f;
	float freeFallVelocityY = 8.5f;
	float afterBoostFreeFallVelocityY = 2.8f;

	float tutorialFreeFallVelocityY = 4f;

	[Header("Tutorial")]
	public bool isBallFrozen;
	[Header("Travel")]
	public int distanceTravelled;
	public int spwanedAtDistance;

	[Header("Character")]
	public Character character;
	/// <summary>
	/// Percent chance, out of 100, that a lane change also plays the rotate animation.
	/// </summary>
	float rotateAnimProbability = 20;

	[Header("Boost")]
	public bool isToBoost;
	Vector3 boostStartPos, boostTargetPos;
	public bool isToFreeFallAfterBoost;

	Vector3 target;
	Vector3 freeFallTarget;

	/// <summary>
	/// Freezing ball
	/// </summary>
	public void FreezeBall () {
		// isBallJumped stays true after the first jump, so any ball that has ever jumped has its
		// jump state cleared before freezing.
		if (isBallJumped) {
			StopJump ();	
		}		
		isBallFrozen = true;
	}

	[Header("Rotate Animation")]
	public bool isToDoRotateAnim;

	bool isFirstTimeJumped = false;

	private void OnEnable() {
		spwanedAtDistance = ScoreManager.score;
		// The handler is removed in OnDisable so a disabled ball stops resetting its distance on
		// the static event.
		GameManager.OnGamePlay += OnGamePlay;
	}

	private void OnDisable() {
		GameManager.OnGamePlay -= OnGamePlay;
	}

	void OnGamePlay () {
		spwanedAtDistance = ScoreManager.score;
	}

	// Start is called before the first frame update
	void Start() {

		jumpTime = 0;
		jumpDeltaX = 0;
		jumpDeltaY = 0;
		
		UpdateCharacter();
		
	}

	/// <summary>
	/// Swaps the visual child only when one already exists, using the PurchaseManager prefab for
	/// ballNumber. The old child is destroyed immediately so FindChild finds the new instance,
	/// which is renamed to match, rather than the old one.
	/// </summary>
	public void UpdateCharacter () {

		if (character != null) {
			DestroyImmediate (character.gameObject);

			GameObject charactorToSpwan = null;

			switch (ballNumber) {
				case BallNumber.FirstBall : {
					charactorToSpwan = Instantiate(PurchaseManager.instance.firstBall, transform);
					break;
				}
				case BallNumber.SecondBall : {
					charactorToSpwan = Instantiate(PurchaseManager.instance.secondBall, transform);
					break;
				}
				case BallNumber.ThirdBall : {
					charactorToSpwan = Instantiate(PurchaseManager.instance.thirdBall, transform);
					break;
				}
			}

			charactorToSpwan.name = "Character";

			charactorToSpwan.transform.localPosition = Vector3.zero;
			charactorToSpwan.transform.localRotation = Quaternion.identity;

			character = transform.FindChild("Character").GetComponent<Character>();
		}
	}

	// Update is called once per frame
	void Update() {

		if (!GlobalData.isInGamePlay || GlobalData.isInGameOver) {
			return;
		}

		if (GlobalData.isInTutorial) {
			if (isBallFrozen) {
				return;	
			}
		}

		//Verifying Distance travelled	
		distanceTravelled = ScoreManager.score - spwanedAtDistance;

		// While boosting, DoingBoost owns the position, so neither jumping, sinking nor the slice
		// check runs.
		if (isToBoost) {
			return;
		}

		if (isToJump) {
			Jump();
		}

		else {
			FreeFall();
		}

		CheckForFalling();

	}

	/// <summary>
	/// Jump command for ball
	/// </summary>
	public void DoJump () {

		// A call while rising is ignored; a call while falling restarts the jump from the current
		// position.
		if (isJumpingUp) {
			return;
		}

		character.JumpStart();

		isToJump = true;
		isJumpingUp = true;
		isJumpingDown = false; 

		isBallJumped = true;
		isToFreeFallAfterBoost = false;

		isToDoRotateAnim = false;

		jumpTime = 0;
		jumpDeltaX = 0;
		jumpDeltaY = 0;

		// The first jump keeps the inspector height and duration; later ones use the score bands
		// in Difficulty, whose height lookup may also enable another ball.
		if (isFirstTimeJumped) {
			jumpDuration = Difficulty.GetJumpDuration ();
			jumpHeight = Difficulty.GetJumpHeight ();
		}
		else {
			isFirstTimeJumped = true;	
		}

		jumpStartPos = transform.localPosition;

		jumpTargetPos = jumpStartPos;

		//Gettin Lane Jump Properties
		Difficulty.instance.SetLaneJumpProperties (ref isToChangeLane, ref isToJumpDoubleLane, distanceTravelled);	

		if (isToChangeLane) {

			int randomDir = UnityEngine.Random.Range (0, 2);

			CheckToShowCharacterRoateAnim ();

			//Setting Lane position for the Ball
			switch (ballPosition) {

				// Left moves to Middle_Right and Right to Middle_Left; on a double-lane jump there
				// is an even chance of going to the opposite side lane instead. Either middle
				// position moves to Left or Right with even odds, whatever the double flag.
				case BallPosition.Left : {
					
					if (isToJumpDoubleLane) {						
						ballPosition = (randomDir == 0) ? BallPosition.Middle_Right : BallPosition.Right;					
					}
					else {
						ballPosition = BallPosition.Middle_Right;
					}

					break;
				}

				case BallPosition.Right : {

					if (isToJumpDoubleLane) {						
						ballPosition = (randomDir == 0) ? BallPosition.Middle_Left : BallPosition.Left;					
					}
					else {
						ballPosition = BallPosition.Middle_Left;
					}

					break;
				}

				case BallPosition.Middle_Left : {
					ballPosition = (randomDir == 0) ? BallPosition.Left : BallPosition.Right;
					break;
				}

				case BallPosition.Middle_Right : {
					ballPosition = (randomDir == 0) ? BallPosition.Left : BallPosition.Right;
					break;
				}

			}

			//Setting Jump Target
			switch (ballPosition) {

				case BallPosition.Left : {
					jumpTargetPos = leftTargetPos;
					break;
				}

				case BallPosition.Right : {
					jumpTargetPos = rightTargetPos;
					break;				
				}

				case BallPosition.Middle_Left : {
					jumpTargetPos = middleTargetPos_Left;
					break;				
				}

				case BallPosition.Middle_Right : {
					jumpTargetPos = middleTargetPos_Right;
					break;				
				}
			}

		}

		//Freezing Y position of the target
		jumpTargetPos.y = jumpStartPos.y;

		SoundManager.instance.PlaySound (SoundManager.instance.sound_jump);
	}

	void CheckToShowCharacterRoateAnim () {
		// Range(0, 100) yields 0 to 99, so a value of 20 gives a 20 percent chance.
		int iRand = UnityEngine.Random.Range (0, 100);
		if (iRand < rotateAnimProbability) {
			isToDoRotateAnim = true;
		}
	}

	/// <summary>
	/// Jump
	/// </summary>
	void Jump () {

		// The flags switch at t 0.5, the top of the arc when jumpSpeed is 1. The frame on which t
		// reaches 1 only ends the jump without moving the ball, and FreeFall takes over on the
		// next frame.
		if (jumpTime < 1f) {

			if (jumpTime < 0.5f) {
				isJumpingUp = true;
				isJumpingDown = false;
			}
			else {
				isJumpingUp = false;
				isJumpingDown = true;
			}

			// Height above take-off is sin(pi * t * jumpSpeed) * jumpHeight, which returns to zero
			// at t 1 when jumpSpeed is 1. Example: jumpHeight 5 at t 0.25 gives about 3.54.
			jumpDeltaX = Mathf.Lerp (jumpStartPos.x, jumpTargetPos.x, jumpTime);
			jumpDeltaY = Mathf.Sin (Mathf.PI * jumpTime * jumpSpeed) * jumpHeight;

			target.x = jumpDeltaX;
			target.y = jumpStartPos.y + jumpDeltaY;
			target.z = jumpStartPos.z;

			// Progress then rises by deltaTime / jumpDuration; a duration of 1.5 at 60 frames per
			// second adds about 0.011 per frame.
			transform.localPosition = target;

			//Increment Progress Bar
			jumpTime += Time.deltaTime / jumpDuration;

			//Sending jumpPercentage to Tutorial 
			if (GlobalData.isInTutorial) {
				Tutorial.instance.BallJumped (jumpTime);
			}

			if (character) {
				character.Jumped(jumpTime, isToDoRotateAnim);
			}

		}

		else { 
			StopJump ();
		} 

	}

	void StopJump () {

		jumpTime = 0;
		jumpDeltaX = 0;
		jumpDeltaY = 0;

		isToJump = false;
		isJumpingUp = false;
		isJumpingDown = false;

	}

	/// <summary>
	/// Auto jump
	/// </summary>
	void AutoPlay () {
		StopJump ();
		DoJump ();
	}


	/// <summary>
	/// Falling
	/// </summary>
	void FreeFall () {	
		
		// Only y changes, and the first matching case sets the speed. Example: the normal 8.5 per
		// second at a deltaTime of 0.02 lowers y by 0.17.
		freeFallTarget.x = transform.localPosition.x;

		if (GlobalData.isInTutorial) {
			freeFallTarget.y = transform.localPosition.y - tutorialFreeFallVelocityY * Time.deltaTime;		
		}
		else if (isToFreeFallAfterBoost) {
			freeFallTarget.y = transform.localPosition.y - afterBoostFreeFallVelocityY * Time.deltaTime;
		}
		else if (!isBallJumped) {
			freeFallTarget.y = transform.localPosition.y - initFreeFallVelocityY * Time.deltaTime;		
		}
		else {
			freeFallTarget.y = transform.localPosition.y - freeFallVelocityY * Time.deltaTime;
		}
	
		freeFallTarget.z = transform.localPosition.z;

		transform.localPosition = freeFallTarget;
	}

	/// <summary>
	/// Check and make slice bounce
	/// </summary>
	void CheckForFalling () {		

		RaycastHit hit;

		// Looks 0.5 units straight down; when nothing is hit, hit stays default and its collider
		// is null.
		Physics.Raycast (transform.position, Vector3.down, out hit, 0.5f, layerMask);

		if (hit.collider == null) {
			return;
		}

		if (hit.collider.gameObject.layer == Layers.slice) {			
			SliceCollider sc = hit.collider.gameObject.GetComponent<SliceCollider> ();

			// Slices that are already tipping away do not bounce the ball, so it keeps falling
			// past them.
			if (!sc.slice.isToRotateAndFall) {
				sc.slice.Bounce ();
				DoJump ();
			}
		}

	}

	void CheckForUpHit () {
		
		RaycastHit hit;

		Physics.Raycast (transform.position, Vector3.up, out hit, 0.5f, layerMask);

		if (hit.collider == null) {
			return;
		}

		if (hit.collider.gameObject.layer == Layers.slice && isJumpingUp) {
			StopJump ();
		}

	}

	/// <summary>
	/// Boost
	/// </summary>
	public void StartBoost (float height, BallPosition bp) {

		StopJump ();

		// Lane and target x follow bp, y becomes the given height and z is kept.
		boostStartPos = transform.localPosition;
		
		//Calculating ballPosition for the ball
		if (bp == BallPosition.Left) {
			ballPosition = BallPosition.Left;
			boostTargetPos.x = leftTargetPos.x;
		}	
		else if (bp == BallPosition.Middle_Left) {
			ballPosition = BallPosition.Middle_Left;
			boostTargetPos.x = middleTargetPos_Left.x;
		}	
		else if (bp == BallPosition.Middle_Right) {
			ballPosition = BallPosition.Middle_Right;
			boostTargetPos.x = middleTargetPos_Right.x;
		}
		else if (bp == BallPosition.Right) {
			ballPosition = BallPosition.Right;
			boostTargetPos.x = rightTargetPos.x;
		}
		boostTargetPos.y = height;
		boostTargetPos.z = transform.localPosition.z;

		isToBoost = true;

		StartCoroutine (DoingBoost());

		character.BoostStart();
	}

	IEnumerator DoingBoost () {
		// t increases by deltaTime/boostTime, so the lift takes two seconds whatever the frame rate.
		for (float t = 0; t < 1; t += Time.deltaTime / BoostManager.boostTime) {
			transform.localPosition = Vector3.Lerp(boostStartPos, boostTargetPos, t);
			character.Boosting(t);
			yield return null;
		}
		// The loop can end with t just under 1, so the ball is snapped to the target before
		// BallManager ends the boost for every active ball.
		transform.localPosition = boostTargetPos;
		BallManager.instance.BoostStop();
	}

	/// <summary>
	/// The ball then sinks at the slower after-boost speed until its next jump clears the flag.
	/// </summary>
	public void BoostEnd () {
		isToBoost = false;
		isToFreeFallAfterBoost = true;

		// Moves the ball back 25 in the lane-difficulty distance, so the distance bands in
		// Difficulty are entered later after a boost. The start point moves, because Update
		// computes the distance from it every frame.
		spwanedAtDistance += BoostManager.boostAmount;

		character.BoostEnd();
	}

}
