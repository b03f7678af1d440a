/*
 * Moves the object down by fallSpeed units per second, whatever the frame rate.
 */
using UnityEngine;

public class Fall : MonoBehaviour {

	public float fallSpeed = 4.0f;

	void Update ()
	{
		transform.Translate(Vector3.down * fallSpeed * Time.deltaTime);
	}
}
