/*
 * Animates a button press by scaling two child rects together. Pointer down shrinks them to 0.9 of
 * the starting scale. Pointer up grows them to 1.1 and then back to the start. Each step runs as a
 * 0.1 second coroutine.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


[RequireComponent (typeof(Button))]
public class ButtonAnimation2 : MonoBehaviour, IPointerDownHandler, IPointerUpHandler{

	Vector3 originalScale, minimizedScale, maximizedScale;
	public RectTransform rect1, rect2;
	float minimizeRatio = 0.9f, maximizeRatio = 1.1f;

	/// <summary>
	/// Runs on editor reset. It finds children named Image and Lock and turns off the Button's own
	/// transition.
	/// </summary>
	void Reset(){

		rect1 = transform.FindChild ("Image").GetComponent<RectTransform>();
		rect2 = transform.FindChild ("Lock").GetComponent<RectTransform>();

		this.GetComponent<Button> ().transition = UnityEngine.UI.Selectable.Transition.None;
	}

	void Start () {

		originalScale = rect1.localScale;
		// Both rects use the starting scale read from rect1 only, so a scale of 1 gives 0.9 and
		// 1.1.
		minimizedScale = originalScale * minimizeRatio;
		maximizedScale = originalScale * maximizeRatio;
	}


	public void OnPointerDown(PointerEventData eventData) {

		DoScale (originalScale, minimizedScale, 0.1f);
	}


	public void OnPointerUp(PointerEventData eventData) {

		DoScale (minimizedScale, maximizedScale, 0.1f, delegate {

			DoScale (maximizedScale, originalScale, 0.1f); 
		});
	}



	public void DoScale (Vector3 startScale, Vector3 endScale, float time, System.Action Callback = null) {

		StartCoroutine (DoingScale(startScale, endScale, time, Callback));
	}


	IEnumerator DoingScale(Vector3 startScale, Vector3 endScale, float time, System.Action Callback = null){

		float p = 0;
		// Frame steps rarely land exactly on time, so the loop can end before p reaches 1. The
		// assignments below snap both rects to endScale before the callback runs.
		for(float t=0; t<=time; t+=Time.deltaTime){

			p = t / time;

			rect1.localScale = Vector3.Lerp(startScale, endScale, p);
			rect2.localScale = Vector3.Lerp(startScale, endScale, p);

			yield return null;
		}

		rect1.localScale = endScale;
		rect2.localScale = endScale;

		if (Callback!=null){
			
			Callback ();
		}
	}


}
