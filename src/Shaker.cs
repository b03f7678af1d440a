/*
 * Shakes a UI object by scaling it up, jiggling its anchored x position each frame for a set time,
 * then restoring the position and scale. A flag blocks new shakes until the scale-back finishes.
 */
using UnityEngine;
using System.Collections;

public class Shaker : MonoBehaviour {
	public static Shaker instance;

	public GameObject objectToShake;
	public float speed = 20;
	public float amount = 2;
	public float time = 0.5f;

	bool isRunnning;

	void Awake()
	{
		// Keeps the first Shaker that wakes as the shared instance.
		instance = instance == null ? this : instance;
	}

	public void Shake()
	{
		if (!isRunnning)
		{
			StartCoroutine (Shaking ());
		}
	}

	IEnumerator Shaking()
	{
		isRunnning = true;
		Vector3 originalScale = objectToShake.transform.localScale;
		Helper.instance.ScaleTo (objectToShake, originalScale, originalScale * 1.2f, time / 4f);
		RectTransform rect = objectToShake.GetComponent<RectTransform> ();
		Vector3 initPos = rect.anchoredPosition;
		for (float t = 0; t <= time; t+=Time.deltaTime)
		{
			Vector3 nextPos = rect.anchoredPosition;
			// Offsets accumulate from frame to frame; the saved start position is restored after
			// the loop.
			nextPos.x += Mathf.Sin (Time.time * speed * amount) * 2;
			rect.anchoredPosition = nextPos;

			yield return null;
		}
		rect.anchoredPosition = initPos;
		Helper.instance.ScaleTo (objectToShake, originalScale * 1.2f, originalScale, time / 4, ()=>{isRunnning = false;});
	}
}
