/*
 * Picks one of three preset scale and anchored-position pairs for a RectTransform once at start,
 * based on the main camera's aspect (width over height). Aspects near 16:9, 4:3 and 3:2 map to the
 * iPhone 5, iPad and iPhone 4 presets; any other aspect leaves the rect unchanged.
 */
using UnityEngine;

public class ForceResize : MonoBehaviour {

	// Force scale variables
	public RectTransform rect;
	private Camera cam;

	public Vector3 scaleIPhone4;
	public Vector3 ancorIPhone4;

	public Vector3 scaleIPhone5;
	public Vector3 ancorIPhone5;

	public Vector3 scaleIPad;
	public Vector3 ancorIPad;

	// Constant aspects
	private float iPhone_4_Aspect = 2.0f / 3.0f;
	private float iPhone_5_Aspect = 640.0f / 1136.0f;
	private float iPhone_6_Aspect = 750.0f / 1334.0f;
	private float iPhone_6_Plus_Aspect = 0.5625f;
	private float iPad_Aspect = 3.0f / 4.0f;
	private float android_16_9_Aspect = 0.5625f;
	private float android_4_3_Aspect = 3.0f / 4.0f;
	private float android_3_2_Aspect = 2.0f / 3.0f;
	private float android_8_5_Aspect = 0.625f;
	private float android_5_3_Aspect = 0.6f;

	void Awake() {
		cam = Camera.main;
	}

	/// <summary>
	/// Branches are checked in order, so an aspect within 0.05 of both 4:3 and 3:2 (about 0.70 to
	/// 0.717) gets the iPad preset.
	/// </summary>
	void Start ()
	{
		if(Approximately(cam.aspect, android_16_9_Aspect)) 
		{
			rect.localScale = scaleIPhone5;
			rect.anchoredPosition = ancorIPhone5;

		} 
		else if(Approximately(cam.aspect, android_4_3_Aspect)) 
		{
			rect.localScale = scaleIPad;
			rect.anchoredPosition = ancorIPad;
		}
		else if (Approximately (cam.aspect, android_3_2_Aspect)) {
			rect.localScale = scaleIPhone4;
			rect.anchoredPosition = ancorIPhone4;
		}
	}

	/// <summary>
	/// True when the values differ by at most 0.05; a 0.6 aspect is 0.0375 from 0.5625 and so
	/// counts as 16:9.
	/// </summary>
	bool Approximately (float a, float b) {
		float d = Mathf.Abs (a - b);
		if (d > 0.05f)
			return false;
		return true;
	}
}
