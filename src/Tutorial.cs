using UnityEngine;

public class Tutorial : MonoBehaviour {

	public static Tutorial instance;

	public LayerMask layer;
	public Camera cam;
	public GameObject tutorialCollider;
	public GameObject hand;

	Ball ball;

	bool isToTakeInput;

	private void Awake() {
		instance = (instance == null) ? this : instance;
	}

	// Use this for initialization
	void Start () {
		// The tutorial only guides the first ball.
		ball = BallManager.instance.ballScripts[0]; 
	}

	void Update () {

		if (!GlobalData.isInGamePlay || GlobalData.isInGameOver || !GlobalData.isInTutorial) {
			return;
		}

		if (isToTakeInput) {
			TakeInput();
		}
		
	}

	private void OnTriggerEnter(Collider coll) {

		if (!GlobalData.isInTutorial) {
			return;
		}

		int layerHit = coll.gameObject.layer;

		if (layerHit == Layers.ballCollider) {
	
			//Freeze the ball
			ball.FreezeBall();
	
			//Show Hand
			Showhand();

			//Taking Input from User now
			isToTakeInput = true;

			//Disabling tutorial collider
			tutorialCollider.SetActive (false);
		}

	}

	public void BallJumped (float percentage) {
		// Past 75% of the jump the ball is on its way down, so it is frozen to wait for the
		// player's slide.
		if (percentage > 0.75f) {
			//Freeze the ball
			ball.FreezeBall();

			//Show Hand
			Showhand ();

			//Taking Input from User now
			isToTakeInput = true;

		}
		else {
			isToTakeInput = false;
		}
	}

	void TakeInput () {
	
		if (Input.GetMouseButtonDown(0)) {
	
			// A ray cast from the tap point along the camera view, up to 12 units, picks the
			// slice.
			Vector3 pos = cam.ScreenToWorldPoint (Input.mousePosition);
			RaycastHit hit;
	
			Physics.Raycast(pos, cam.transform.forward, out hit, 12f, layer);
	
			if (hit.collider == null) {
				return;
			}
	
			SliceCollider slice = hit.collider.gameObject.GetComponent<SliceCollider> ();
	
			//If Slice IS NOT in the same Pillar as Ball 
			if (!IsBallAndSliceInSamePiller (ball.ballPosition, slice.slice.slicePosition)) {
				return;
			}
	
			//If Slide IS ABOVE the Ball
			if (IsSliceAboveBall (slice.gameObject.transform.position.y, ball.gameObject.transform.position.y)) {
				return;
			}
	
			//Slide the corresponding slice
			SliceManager.instance.Slide (slice.slice);
			//Hide Hand
			HideHand ();
	
		}
	
	}

	/// <summary>
	/// Both middle ball slots share the single Middle slice column.
	/// </summary>
	bool IsBallAndSliceInSamePiller (BallPosition ballPosition, SlicePosition slicePosition) {
	
		//Ball and Slice both are in SimpleLeft Pillar
		if (ballPosition == BallPosition.Left && slicePosition == SlicePosition.Left) {
			return true;
		}
		//Ball and Slice both are in SimpleRight Pillar
		else if (ballPosition == BallPosition.Right && slicePosition == SlicePosition.Right) {
			return true;
		}
		//Ball and Slice are in Either LeftCaretPillar or RightCarretPiller
		else if (ballPosition == BallPosition.Middle_Left || ballPosition == BallPosition.Middle_Right) {		
			if (slicePosition == SlicePosition.Middle) {
				return true;
			}
		}
	
		return false;
	}

	bool IsSliceAboveBall (float sliceY, float ballY) {
		
		// A slice counts as above the ball unless it lies more than one unit below the ball.
		if (sliceY + 1 >= ballY) {
			return true;
		}
		return false;
	}

	void Showhand () {
		Vector3 pos;

		if (ball.ballPosition == BallPosition.Left) {
			pos.x = -1.5f;	
		}
		else if (ball.ballPosition == BallPosition.Right) {
			pos.x = 2f;
		}
		else {
			pos.x = 0.3f;
		}

		pos.y = ball.gameObject.transform.position.y - 2f;	
		pos.z = hand.transform.position.z;

		hand.transform.position = pos;

		hand.SetActive (true);
	}

	void HideHand () {
		hand.SetActive (false);
		ball.isBallFrozen = false;	
		isToTakeInput = false;
	}

}
