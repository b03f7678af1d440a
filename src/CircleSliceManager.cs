/*
 * Holds inspector-assigned arrays of slices, colors and integer values for the wheel.
 */
using UnityEngine;

public class CircleSliceManager : MonoBehaviour
{
	public CircleSlice[] slices;
	public Color[] colors;
	public int[] values;

	void Start()
	{
	}

	void Update()
	{
	
	}
}
