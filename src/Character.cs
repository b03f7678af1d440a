/*
 * Forwards jump and boost progress from Ball to the body and both hands; the hands get only jump
 * progress and the boost start.
 */
using UnityEngine;

public class Character : MonoBehaviour {

	public Body body;
	public Hand leftHand;
	public Hand rightHand;

	public void Jumped (float percentage, bool isToDoRotateAnim) {
		body.Jumped (percentage, isToDoRotateAnim);
		leftHand.BallJumped (percentage);
		rightHand.BallJumped (percentage);
	}

	public void JumpStart () {
		body.JumpStart ();
	}

	public void BoostStart () {
		body.BoostStart();
		leftHand.BoostStart ();
		rightHand.BoostStart();
	}

	public void Boosting (float percentage) {
		body.Boosting(percentage);
	}

	public void BoostEnd () {
		body.BoostEnd();
	}

}
