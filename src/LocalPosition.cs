/*
 * Copies the local position into position every frame, edit mode included.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LocalPosition : MonoBehaviour {
	
	public Vector3 position;
	
	void Update () {
		
		position = transform.localPosition;
	}
}
