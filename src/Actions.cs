using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Coroutines that ease a graphic's alpha or an object's scale from its current value to a target.
/// </summary>
public static class Actions {

	public static IEnumerator FadeTo (Graphic graphic, float alpha, float time) {
		Color start = graphic.color;
		for (float t = 0; t < time; t += Time.deltaTime) {
			graphic.color = new Color(start.r, start.g, start.b, Mathf.Lerp(start.a, alpha, t / time));
			yield return null;
		}
		graphic.color = new Color(start.r, start.g, start.b, alpha);
	}

	public static IEnumerator ZoomTo (GameObject obj, Vector3 scale, float time) {
		Vector3 start = obj.transform.localScale;
		for (float t = 0; t < time; t += Time.deltaTime) {
			obj.transform.localScale = Vector3.Lerp(start, scale, t / time);
			yield return null;
		}
		obj.transform.localScale = scale;
	}
}
