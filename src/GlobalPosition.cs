/*
 * Copies the world position into position every frame, edit mode included.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GlobalPosition : MonoBehaviour {

	public Vector3 position;

	void Update () {

		position = transform.position;
	}
}
