/*
 * Converts 0–255 channel values into Unity Colors by dividing each by 255; RGB(255, 0, 0) gives
 * opaque red (1, 0, 0, 1).
 */
using UnityEngine;

public class Colors : MonoBehaviour {


	public static Color RGBA(float r, float g, float b, float a)
	{
		return new Color (r/255f, g/255f, b/255f, a/255f);
	}

	public static Color RGB(float r, float g, float b)
	{
		return new Color (r/255f, g/255f, b/255f, 1f);
	}

	public static Color Alpha(Color color, float a)
	{
		return new Color (color.r, color.g, color.b, a/255f);
	}
}
