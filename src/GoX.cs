/*
 * Moves the object along its own x axis at 9.5 units per second.
 */
using UnityEngine;

public class GoX : MonoBehaviour {

	void LateUpdate () {

		transform.Translate(Vector3.right * 9.5f * Time.deltaTime);
	}
}
