/*
 * Links a collider object to its Ball.
 */
using UnityEngine;

public class BallCollider : MonoBehaviour {

	public Ball ball;

}
