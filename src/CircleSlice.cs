/*
 * Holds one wheel slice's prize amount and the renderer flashed when it wins.
 */
using UnityEngine;

public class CircleSlice : MonoBehaviour
{
	public int prizeAmount;
	public SpriteRenderer spriteRend;

	void Start()
	{
	}
}
