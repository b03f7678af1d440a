/*
 * Bobs the object: local y becomes sin(pi * moveTime) * moveHeight each frame, and moveTime grows
 * by deltaTime/moveDuration, so one half wave lasts moveDuration seconds.
 */
using UnityEngine;

public class Move : MonoBehaviour {

	private float moveTime;
	private float moveSpeed = 1f;

	public float moveHeight = 0.001f;
	public float moveDuration = 0.2f;

	void Start () {
	
	}
	
	void Update () {
		MoveObject();
	}

	void MoveObject() {

		float sin = Mathf.Sin(Mathf.PI * moveTime * moveSpeed) * moveHeight;
		transform.localPosition = new Vector3(transform.localPosition.x, sin, transform.localPosition.z);

		moveTime += Time.deltaTime/moveDuration;
	}
}
