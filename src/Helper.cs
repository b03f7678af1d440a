/*
 * Runs frame-by-frame tweens of color, sprite, scale, position, rotation and camera zoom as
 * coroutines. Each public method only starts a coroutine and returns at once. The coroutine blends
 * by a progress value each frame, snaps to the end value after the loop, then runs the optional
 * callback. Sprite swaps chain two half-length alpha fades through instance, so a Helper must have
 * run Awake first. Overloads taking only an end value blend from the current value each frame
 * instead of from a fixed start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Helper : MonoBehaviour {

	public static Helper instance;

	void Awake() {
		// Keeps the first Helper that wakes; later ones leave instance unchanged but still work
		// through their own methods.
		instance = instance == null ? this : instance;
	}

    public void FadeTo(Image image, Color start, Color end, float time, Action Callback = null) {

		StartCoroutine(FadingTo(image, start, end, time, Callback));
	}

	/// <summary>
	/// Progress is elapsed time over time, read before the frame waits; e.g. time 0.5 with
	/// 0.2-second frames sets 0, 0.4 and 0.8, then t reaches 0.6 and the loop ends.
	/// </summary>
	IEnumerator FadingTo(Image image, Color start, Color end, float time, Action Callback = null) {

		float t = 0f;

		while(t <= time) {

			float percentage = t/time;
            image.color = Color.Lerp(start, end, percentage);
			yield return null;
			t += Time.deltaTime;
		}

        // The loop usually exits short of exactly 1, so this snap guarantees the final color.
        image.color = end;

		if(Callback != null) {

			Callback();
		}
	}

    public void FadeTo(SpriteRenderer rend, Color start, Color end, float time, Action Callback = null) {

		StartCoroutine(FadingTo(rend, start, end, time, Callback));
	}

    /// <summary>
    /// Same elapsed-time blend as the Image fade, applied to the renderer's color.
    /// </summary>
    IEnumerator FadingTo(SpriteRenderer rend, Color start, Color end, float time, Action Callback = null) {
		
		float t = 0f;

		while(t <= time) {

			float percentage = t/time;
            rend.color = Color.Lerp(start, end, percentage);
			yield return null;
			t += Time.deltaTime;
		}

        rend.color = end;

		if(Callback != null) {

			Callback();
		}
	}

    public void FadeTo(Camera cam, Color start, Color end, float time, Action Callback = null) {
		
		StartCoroutine(FadingTo(cam, start, end, time, Callback));
	}

    /// <summary>
    /// Same timing, applied to the camera's background color.
    /// </summary>
    IEnumerator FadingTo(Camera cam, Color start, Color end, float time, Action Callback = null) {

		float t = 0f;

		while(t <= time) {

			float percentage = t/time;
            cam.backgroundColor = Color.Lerp(start, end, percentage);
			yield return null;
			t += Time.deltaTime;
		}

        cam.backgroundColor = end;

		if(Callback != null) {

			Callback();
		}
	}

	public void FadeTo(SpriteRenderer rend, Sprite start, Sprite end, float time, Action Callback = null) {

		FadingTo(rend, start, end, time, Callback);
	}

	/// <summary>
	/// Cross-fades sprites: sets start, fades alpha to 0 over half the time, swaps to end in that
	/// fade's callback, then fades back to alpha 1 over the other half.
	/// </summary>
	void FadingTo(SpriteRenderer rend, Sprite start, Sprite end, float time, Action Callback = null) {

		rend.sprite = start;

        // RGB is kept from the current color; only alpha changes.
        instance.FadeTo(rend, 
                        rend.color, new Color(rend.color.r, rend.color.g, rend.color.b, 0f), time/2f, 
                        delegate {
            
            rend.sprite = end;

            // rend.color is read here, after the first fade has ended, so the fade back starts
            // from alpha 0.
            instance.FadeTo(rend, 
                            rend.color, new Color(rend.color.r, rend.color.g, rend.color.b, 1f), time/2f);
        });

		// Callback runs right away, not when the fades end, since the fades above are only
		// started.
		if(Callback != null) {

			Callback();
		}
	}

	public void FadeTo(Image image, Sprite start, Sprite end, float time, Action Callback = null) {

		FadingTo(image, start, end, time, Callback);
	}

	/// <summary>
	/// Same two-step alpha cross-fade as the SpriteRenderer version, on a UI Image.
	/// </summary>
	void FadingTo(Image image, Sprite start, Sprite end, float time, Action Callback = null) {

		image.sprite = start;

		instance.FadeTo(image, 
			image.color, new Color(image.color.r, image.color.g, image.color.b, 0f), time/2f, 
			delegate {

			image.sprite = end;

			instance.FadeTo(image, 
				image.color, new Color(image.color.r, image.color.g, image.color.b, 1f), time/2f);
		});

		if(Callback != null) {

			Callback();
		}
	}

	public void ScaleTo(GameObject obj, Vector3 start, Vector3 end, float time, Action Callback = null) {
		
		StartCoroutine(ScalingTo(obj, start, end, time, Callback));
	}

	/// <summary>
	/// Same elapsed-time loop as the fades, applied to local scale.
	/// </summary>
	IEnumerator ScalingTo(GameObject obj, Vector3 start, Vector3 end, float time, Action Callback = null) {
		
		float t = 0f;

		while(t <= time) {

			float percentage = t/time;
			obj.transform.localScale = Vector3.Lerp(start, end, percentage);
			yield return null;
			t += Time.deltaTime;
		}

		obj.transform.localScale = end;

		if(Callback != null) {

			Callback();
		}
	}

    public void ScaleTo(RectTransform rect, Vector3 start, Vector3 end, float time, Action Callback = null) {

        StartCoroutine(ScalingTo(rect, start, end, time, Callback));
    }

    IEnumerator ScalingTo(RectTransform rect, Vector3 start, Vector3 end, float time, Action Callback = null) {

        float t = 0f;

        while(t <= time) {

            float percentage = t/time;
            rect.localScale = Vector3.Lerp(start, end, percentage);
            yield return null;
            t += Time.deltaTime;
        }

        rect.localScale = end;

        if(Callback != null) {

            Callback();
        }
    }

	public void MoveTo(GameObject obj, Vector3 start, Vector3 end, float time, Action Callback = null) {

		StartCoroutine(MovingTo(obj, start, end, time, Callback));
	}

	/// <summary>
	/// Here t is normalized progress that grows by deltaTime/time; e.g. time 2 at 0.5-second frames
	/// gives 0, 0.25, 0.5, 0.75, 1, then 1.25 ends it.
	/// </summary>
	IEnumerator MovingTo(GameObject obj, Vector3 start, Vector3 end, float time, Action Callback = null) {

		float t = 0f;

        while(t <= 1f) {

            obj.transform.localPosition = Vector3.Lerp(start, end, t);
			yield return null;
            t += Time.deltaTime/time;
		}

		obj.transform.localPosition = end;

		if(Callback != null) {

			Callback();
		}
	}

	public void MoveTo(GameObject obj, Vector3 end, float time, Action Callback = null) {

		StartCoroutine(MovingTo(obj, end, time, Callback));
	}

	/// <summary>
	/// Blends from the current position each frame with a growing t, so motion is eased: t 0.5
	/// moves half the remaining distance, and t 1 lands on end.
	/// </summary>
	IEnumerator MovingTo(GameObject obj, Vector3 end, float time, Action Callback = null) {

		float t = 0f;

		while(t <= 1f) {

			obj.transform.localPosition = Vector3.Lerp(obj.transform.localPosition, end, t);
            yield return null;
			t += Time.deltaTime/time;
		}

		obj.transform.localPosition = end;

		if(Callback != null) {

			Callback();
		}
	}

	public void MoveTo(RectTransform rect, Vector2 end, float time, Action Callback = null) {

		StartCoroutine(MovingTo(rect, end, time, Callback));
	}

	/// <summary>
	/// Same eased blend from the current anchored position toward end.
	/// </summary>
	IEnumerator MovingTo(RectTransform rect, Vector2 end, float time, Action Callback = null) {

		float t = 0f;

		while(t <= 1f) {

			rect.anchoredPosition = Vector2.Lerp(rect.anchoredPosition, end, t);
            yield return null;
			t += Time.deltaTime/time;
		}

		rect.anchoredPosition = end;

		if(Callback != null) {

			Callback();
		}
	}

    public void MoveTo(RectTransform rect, Vector2 start, Vector2 end, float time, Action Callback = null) {

		StartCoroutine(MovingTo(rect, start, end, time, Callback));
	}

    /// <summary>
    /// Linear blend of anchoredPosition from start to end.
    /// </summary>
    IEnumerator MovingTo(RectTransform rect, Vector2 start, Vector2 end, float time, Action Callback = null) {

		float t = 0f;

        while(t <= 1f) {

            rect.anchoredPosition = Vector2.Lerp(start, end, t);
			yield return null;
            t += Time.deltaTime/time;
		}

        rect.anchoredPosition = end;

		if(Callback != null) {

			Callback();
		}
	}

	public void RotateTo(GameObject obj, Vector3 start, Vector3 end, float time, Action Callback = null) {

		StartCoroutine(RotatingTo(obj, start, end, time, Callback));
	}

	/// <summary>
	/// Blends Euler angles per component, not as a rotation; e.g. 0 to 270 on z turns through 270
	/// degrees rather than 90 the other way.
	/// </summary>
	IEnumerator RotatingTo(GameObject obj, Vector3 start, Vector3 end, float time, Action Callback = null) {

		float t = 0f;
        
		while(t <= 1f) {

            obj.transform.localRotation = Quaternion.Euler(Vector3.Lerp(start, end, t));
			yield return null;
			t += Time.deltaTime/time;
		}

        obj.transform.localRotation = Quaternion.Euler(end);

		if(Callback != null) {

			Callback();
		}
	}

    public void RotateTo(GameObject obj, Vector3 end, float time, Action Callback = null) {

        StartCoroutine(RotatingTo(obj, end, time, Callback));
    }

    /// <summary>
    /// Starts each frame from the current eulerAngles, which Unity reports in 0 to 360, so the
    /// eased blend can go the long way, e.g. from 350 toward 10 through 180.
    /// </summary>
    IEnumerator RotatingTo(GameObject obj, Vector3 end, float time, Action Callback = null) {

        float t = 0f;

        while(t <= 1f) {

            obj.transform.localRotation = Quaternion.Euler(Vector3.Lerp(obj.transform.localRotation.eulerAngles, end, t));
            yield return null;
            t += Time.deltaTime/time;
        }

        obj.transform.localRotation = Quaternion.Euler(end);

        if(Callback != null) {

            Callback();
        }
    }

    public void RotateTo(RectTransform rect, Vector3 start, Vector3 end, float time, Action Callback = null) {

        StartCoroutine(RotatingTo(rect, start, end, time, Callback));
    }

    IEnumerator RotatingTo(RectTransform rect, Vector3 start, Vector3 end, float time, Action Callback = null) {

        float t = 0f;
        
        while(t <= 1f) {

            rect.localRotation = Quaternion.Euler(Vector3.Lerp(start, end, t));
            yield return null;
            t += Time.deltaTime/time;
        }

        rect.localRotation = Quaternion.Euler(end);
            
        if(Callback != null) {

            Callback();
        }
    }

    public void RotateTo(RectTransform rect, Vector3 end, float time, Action Callback = null) {

        StartCoroutine(RotatingTo(rect, end, time, Callback));
    }

    /// <summary>
    /// Same eased Euler blend as the GameObject version, on a RectTransform.
    /// </summary>
    IEnumerator RotatingTo(RectTransform rect, Vector3 end, float time, Action Callback = null) {

        float t = 0f;
        
        while(t <= 1f) {

            rect.localRotation = Quaternion.Euler(Vector3.Lerp(rect.localRotation.eulerAngles, end, t));
            yield return null;
            t += Time.deltaTime/time;
        }

        rect.localRotation = Quaternion.Euler(end);
            
        if(Callback != null) {

            Callback();
        }
    }

    public void CameraZoomInOut(Camera cam, float initialOrthoSize, float targetOrthoSize, float time, Action Callback = null) {

        StartCoroutine(CameraZoomingInOut(cam, initialOrthoSize, targetOrthoSize, time, Callback));
    }

    /// <summary>
    /// Zooms to the target size and back, each leg taking half of time; e.g. time 1 gives 0.5
    /// seconds in and 0.5 out.
    /// </summary>
    IEnumerator CameraZoomingInOut(Camera cam, float initialOrthoSize, float targetOrthoSize, float time, Action Callback = null) {

        float t = 0f;

        time /= 2f;

        while(t <= 1f) {
            // t advances before the blend here, so the first frame already moves off
            // initialOrthoSize.
            t += Time.deltaTime/time;
            cam.orthographicSize = Mathf.Lerp(initialOrthoSize, targetOrthoSize, t);
            yield return null;
        }

        cam.orthographicSize = targetOrthoSize;

        t = 0f;

        while(t <= 1f) {

            // A destroyed camera compares equal to null in Unity; the return leg stops then, and
            // the callback still runs.
            if(cam != null) {

                cam.orthographicSize = Mathf.Lerp(targetOrthoSize, initialOrthoSize, t);

            } else {

                break;
            }

            yield return null;
            t += Time.deltaTime/time;
        }

        if(cam != null) {

            cam.orthographicSize = initialOrthoSize;
        }

        if(Callback != null) {

            Callback();
        }
    }
}
