/*
 * Links a collider object to the slice whose prize the needle raycast reads.
 */
using UnityEngine;

public class CircleSliceCollider : MonoBehaviour
{
	public CircleSlice circleSlice;
}
