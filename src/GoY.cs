/*
 * Raises world y by speed units per second, keeping x and z.
 */
using UnityEngine;

public class GoY : MonoBehaviour {

	public float speed = 1f;

	void LateUpdate () {
		transform.position = new Vector3(transform.position.x, transform.position.y + speed * Time.deltaTime, transform.position.z);
	}
}
