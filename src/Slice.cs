/*
 * Animates one slice. Each frame it eases its components toward a slid-in or slid-out depth, or,
 * once marked to fall, tips and drops them at speeds that grow over time. A bounce dips the mesh
 * and brings it back. OnEnable resets all of this state and draws new random growth rates.
 * SliceCollider lets a raycast hit on a collider reach its Slice.
 */
using System;
using UnityEngine;

public class SliceCollider : MonoBehaviour {

	public Slice slice;

}

public class Slice : MonoBehaviour{

	public SlicePosition slicePosition;

	public Transform components;	//Holds mesh, rigidbody and colliders

	public GameObject meshHolder;
	public MeshFilter meshFilter;

	public bool isToRotateAndFall;

	/// <summary>
	/// Slides and bounces use Lerp with speed times deltaTime as the fraction, closing a share of
	/// the remaining gap each frame: at 60 frames per second, 0.2 for a slide and one third for a
	/// bounce.
	/// </summary>
	const float slideSpeed = 12;

	public bool isToMove;

	public bool isOutSide;	//OUTSIDE mean when slice is in outside position

	Vector3 slideTargetPos;

	float rotationSpeed;
	/// <summary>
	/// OnEnable draws one value from each array; it is how fast the tilt rate and the fall speed
	/// grow per second.
	/// </summary>
	readonly float []rotationSpeedIncrementFactors = {5, 6, 7}; //Identifiers of falling sliceses
	const float rotationAngle = -30;

	Quaternion fallTargetRotation;

	float rotationSpeedIncrementor;

	float fallSpeed;
	readonly float [] fallSpeedIncrementFactors = {6, 8, 10}; //Identifiers of falling sliceses
	float fallSpeedIncrementor;

	public bool isSliceHidden;

	public bool isToBounce;
	public bool isToBounceDown;
	const float bounceSpeed = 20f;

	/// <summary>
	/// A bounce dips the mesh 0.2 down, then returns it to rest.
	/// </summary>
	Vector3 meshDownPos = new Vector3(0, -0.2f, 0);
	Vector3 meshNormalPos = new Vector3(0, 0, 0);

	private void OnEnable() {
	
		meshHolder.SetActive (true);
		isSliceHidden = false;

		//Resetting components
		components.transform.localRotation = Quaternion.identity;
		components.transform.localPosition = Vector3.zero;

		isToRotateAndFall = false;
		isToMove = false;
		isOutSide = false;

		rotationSpeed = 0;
		fallSpeed = 0;

		// A zero target holds the components at the origin until SlideIn or SlideOut sets one.
		slideTargetPos = Vector3.zero;
		fallTargetRotation = Quaternion.AngleAxis(rotationAngle, Vector3.right);

		rotationSpeedIncrementor = rotationSpeedIncrementFactors[UnityEngine.Random.Range (0, rotationSpeedIncrementFactors.Length)];	
		fallSpeedIncrementor = fallSpeedIncrementFactors[UnityEngine.Random.Range (0, fallSpeedIncrementFactors.Length)];	

		isToBounce = false;
		isToBounceDown = false; 

		meshHolder.transform.localPosition = Vectors.V3_zero;

		if (SliceManager.instance != null) { //Check to solve refernce missing error by unity
			meshFilter.mesh = SliceManager.instance.GetSliceMeshDefault();
		}
	}

	// Start is called before the first frame update
	void Start() {
		meshFilter.mesh = SliceManager.instance.GetSliceMeshDefault();
	}

	/// <summary>
	/// Next two funcs are called from SliceManager
	/// </summary>
	public void SlideIn () {

		// The isOutSide guard makes a repeated call do nothing. Only z changes, 0 inside and -2
		// outside, and the mesh swaps between default and light.
		if (isOutSide) {		
			isOutSide = false;			
			meshFilter.mesh = SliceManager.instance.GetSliceMeshDefault(); //to solve coloring problems
			slideTargetPos = new Vector3 (components.localPosition.x, components.localPosition.y, 0);
		}

	}

	public void SlideOut () {
		
		if (!isOutSide) {
			isOutSide = true;	
			meshFilter.mesh = SliceManager.instance.GetSliceMeshLight(); //to solve coloring problem
			slideTargetPos = new Vector3 (components.localPosition.x, components.localPosition.y, -2);
		}

	}

	public void Bounce () {
		isToBounce = true;
		isToBounceDown = true;
	}

	public void Hide () {
		meshHolder.SetActive (false);
		isSliceHidden = true;
	}

	// Update is called once per frame
	void Update() {

		if (!GlobalData.isInGamePlay || GlobalData.isInGameOver) {
			return;
		}

		//If slice is hidden, then returning as Another position is to be enabled
		if (isSliceHidden) {
			return;
		}

		if (!isToRotateAndFall) {		
			// Sliding stops once the slice falls, since both write the local position.
			components.localPosition = Vector3.Lerp (components.localPosition, slideTargetPos, slideSpeed * Time.deltaTime);	
		}
		
		// The tilt eases toward a -30 degree turn about x at a rate that keeps climbing. The drop
		// moves fallSpeed times deltaTime units per frame, capped at one unit because Lerp clamps
		// its fraction.
		if (isToRotateAndFall) {

			//Rotation
			components.localRotation = Quaternion.Slerp (components.localRotation, fallTargetRotation, rotationSpeed * Time.deltaTime);
			rotationSpeed += rotationSpeedIncrementor * Time.deltaTime;

			//Falling
			components.localPosition = Vector3.Lerp (components.localPosition, components.localPosition + Vector3.down, fallSpeed * Time.deltaTime);
			fallSpeed += fallSpeedIncrementor * Time.deltaTime;

		}

		//Bouncing Functionality
		if (isToBounce) {
			
			if (isToBounceDown) {

				meshHolder.transform.localPosition = Vector3.Lerp (meshHolder.transform.localPosition, meshDownPos, bounceSpeed * Time.deltaTime);
				// Easing never reaches the low point exactly, so the dip ends within 0.01 of it;
				// the rise ends the same way.
				if (Mathf.Abs(meshHolder.transform.localPosition.y - meshDownPos.y) < 0.01f) {
					isToBounceDown = false;
				}
			}

			else {
				
				meshHolder.transform.localPosition = Vector3.Lerp (meshHolder.transform.localPosition, meshNormalPos, bounceSpeed * Time.deltaTime);
				if (Mathf.Abs(meshHolder.transform.localPosition.y - meshNormalPos.y) < 0.01f) {
					isToBounce = false;
				}
			}

		}
	}
}
