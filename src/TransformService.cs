/*
 * Runs one timed tween per component. Each static method adds a new TransformService to the
 * target's GameObject, storing start and target values and a mode. Update then advances a 0-to-1
 * progress by Time.deltaTime / duration each frame and calls Run to interpolate. Once progress
 * passes 1, the component calls the optional callback with true and destroys itself. Each call
 * adds its own component, so several tweens can run on one object at once; they don't coordinate,
 * and two moves on one transform both write localPosition every frame.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TransformService : MonoBehaviour 
{
    #region VARIABLES
	Transform t;

    SpriteRenderer spriteRenderer;
    ParticleSystem particleSys;
    Image image;
    Text text;

	Color startColor;
    Color targetColor;

	Vector3 startLocalScale, targetLocalScale;
	Vector3 startPosition, targetPosition, originalPosition;

    Quaternion startRotation, targetRotation;

	float alpha; 
	float duration;
	float randomStart, magnitude, shakingSpeed;
	/// <summary>
	/// Normalized progress, not frame time: 0 at start, just over 1 when done.
	/// </summary>
	float deltaTime = 0;

    MeshFilter meshFilter;
    MeshRenderer meshRenderer;

    /// <summary>
    /// Optional completion callback, called once with true just before the component removes
    /// itself.
    /// </summary>
    Action<bool> isDone;

    
    /// <summary>
    /// Chosen by whichever static method created this component; Run switches on it.
    /// </summary>
    TRANSFORMS CURRENT_TRANSFORM;
    private enum TRANSFORMS { MOVE, FADE, ZOOM, COLOR, SHAKE, ROTATE, DELAY, CUSTOM }
    #endregion

    #region UNITY METHODS

    void Update()
    {
        // Checked before the increment, so the last Run can see a value slightly above 1. The Lerp
        // and Slerp calls clamp to 1, so the final frame lands exactly on the target. With
        // duration 2 at 60 fps, each frame adds 1/120, and the tween finishes after about 2
        // seconds.
        if(deltaTime <= 1)
        {
            // A duration of 0 gives infinity here, so the first Run jumps straight to the target
            // and the next frame completes.
            deltaTime += Time.deltaTime / duration;
            Run();
        }
        else
        {
            deltaTime = 0;
            if (isDone != null) isDone(true);
            // A finished shake starts a separate move component that returns the transform to its
            // recorded local position over the same duration.
            if (CURRENT_TRANSFORM == TRANSFORMS.SHAKE) Move(t, originalPosition, duration);
            // Destroys only this component, not the GameObject, so the host object and any other
            // tweens on it keep running.
            Destroy(this);
        }
    }

    void Run()
    {
        // A DELAY component has no case here, so it only waits out the timer in Update before
        // calling back.
        switch (CURRENT_TRANSFORM)
        {
            case TRANSFORMS.MOVE: Move();
                break;
            case TRANSFORMS.ROTATE: Rotate(); 
                break;
            case TRANSFORMS.ZOOM: Zoom();
                break;
            case TRANSFORMS.COLOR: ChangeColor();
                break;
            case TRANSFORMS.FADE: Fade();
                break;
        }
    }
    #endregion
    #region LOCAL METHODS
    void Move() { t.localPosition = Vector3.Lerp(startPosition, targetPosition, deltaTime);}
    void Rotate() { t.localRotation = Quaternion.Slerp(startRotation, targetRotation, deltaTime); }
    /// <summary>
    /// Keeps the start color's RGB and interpolates alpha only. Each Fade factory sets just one
    /// target field, so only one branch applies.
    /// </summary>
    void Fade() 
    {
        if(spriteRenderer != null)
            spriteRenderer.color = new Color(startColor.r, startColor.g, startColor.b, Mathf.Lerp(startColor.a, alpha, deltaTime));
        else if(particleSys != null)
            particleSys.startColor = new Color(startColor.r, startColor.g, startColor.b, Mathf.Lerp(startColor.a, alpha, deltaTime));
        else if(text != null)
            text.color = new Color(startColor.r, startColor.g, startColor.b, Mathf.Lerp(startColor.a, alpha, deltaTime));
        else if(image != null)
            image.color = new Color(startColor.r, startColor.g, startColor.b, Mathf.Lerp(startColor.a, alpha, deltaTime));
    }
    void Zoom() { t.localScale = Vector3.Lerp(startLocalScale, targetLocalScale, deltaTime); }
    void ChangeColor() 
    {
        if (spriteRenderer != null)
            spriteRenderer.color = Color.Lerp(startColor, targetColor, deltaTime);
        else if (particleSys != null)
            particleSys.startColor = Color.Lerp(startColor, targetColor, deltaTime);
        else if (text != null)
            text.color = Color.Lerp(startColor, targetColor, deltaTime);
        else if (image != null)
            image.color = Color.Lerp(startColor, targetColor, deltaTime);
    }
    #endregion
    #region PUBLIC METHODS
    public static void Move(Transform t, Vector3 position, float duration, Action<bool> isDone = null)
    {
		// All fields are set right after AddComponent returns and before the component's first
		// Update, so Run never sees unset targets.
		TransformService s = t.gameObject.AddComponent<TransformService> ();
        s.CURRENT_TRANSFORM = TRANSFORMS.MOVE;
		s.t = t;
		// Start and target are local-space values, so position is relative to the parent, not
		// world space.
		s.startPosition = t.localPosition;
		s.targetPosition = position;
		s.duration = duration;
        s.isDone = isDone;
    }

    public static void Rotate(Transform t, Quaternion targetRotation, float duration, Action<bool> isDone = null)
    {
        TransformService s = t.gameObject.AddComponent<TransformService>();
        s.CURRENT_TRANSFORM = TRANSFORMS.ROTATE;
        s.t = t;
        s.startRotation = t.localRotation;
        s.targetRotation = targetRotation;
        s.duration = duration;
        s.isDone = isDone;
    }

    public static void Shake(Transform t, float duration, float magnitude, float shakingSpeed, Action<bool> isDone = null)
    {
		TransformService s = t.gameObject.AddComponent<TransformService> ();
        s.CURRENT_TRANSFORM = TRANSFORMS.SHAKE;
		s.t = t;
		s.magnitude = magnitude;
		s.shakingSpeed = shakingSpeed;
		// Recorded so that Update can send the transform back here once the shake ends.
		s.originalPosition = t.localPosition;
		s.randomStart = UnityEngine.Random.Range (-1000.0f, 1000.0f);
		s.duration = duration;
        s.isDone = isDone;
    }

    public static void Zoom(Transform t, Vector3 size, float duration, Action<bool> isDone = null)
    {
		TransformService s = t.gameObject.AddComponent<TransformService> ();
        s.CURRENT_TRANSFORM = TRANSFORMS.ZOOM;
        s.t = t;
        s.targetLocalScale = size;
        s.startLocalScale = t.localScale;
        s.duration = duration;
        s.isDone = isDone;
    }

    public static void Fade(SpriteRenderer spriteRenderer, float alpha, float duration, Action<bool> isDone = null)
    {
        // The component is hosted on the renderer's own GameObject, so destroying that object also
        // ends the fade without a callback.
        TransformService s = spriteRenderer.gameObject.AddComponent<TransformService>();
        s.CURRENT_TRANSFORM = TRANSFORMS.FADE;
        s.spriteRenderer = spriteRenderer;
        s.alpha = alpha;
        s.startColor = spriteRenderer.color;
        s.duration = duration;
        s.isDone = isDone;
    }

    public static void Fade(ParticleSystem particleSystem, float alpha, float duration, Action<bool> isDone = null)
    {
        TransformService s = particleSystem.gameObject.AddComponent<TransformService>();
        s.CURRENT_TRANSFORM = TRANSFORMS.FADE;
        s.particleSys = particleSystem;
        s.alpha = alpha;
        s.startColor = particleSystem.startColor;
        s.duration = duration;
        s.isDone = isDone;
    }

    public static void Fade(Image image, float alpha, float duration, Action<bool> isDone = null)
    {
        TransformService s = image.gameObject.AddComponent<TransformService>();
        s.CURRENT_TRANSFORM = TRANSFORMS.FADE;
        s.image = image;
        s.alpha = alpha;
        s.startColor = image.color;
        s.duration = duration;
        s.isDone = isDone;
    }

    public static void Fade(Text text, float alpha, float duration, Action<bool> isDone = null)
    {
        TransformService s = text.gameObject.AddComponent<TransformService>();
        s.CURRENT_TRANSFORM = TRANSFORMS.FADE;
        s.text = text;
        s.alpha = alpha;
        s.startColor = text.color;
        s.duration = duration;
        s.isDone = isDone;
    }

    public static void ChangeColor(SpriteRenderer spriteRenderer, Color color, float duration, Action<bool> isDone = null)
    {
        TransformService s = spriteRenderer.gameObject.AddComponent<TransformService>();
        s.CURRENT_TRANSFORM = TRANSFORMS.COLOR;
        s.spriteRenderer = spriteRenderer;
        s.startColor = spriteRenderer.color;
        s.targetColor = color;
        s.duration = duration;
        s.isDone = isDone;
    }

    public static void ChangeColor(ParticleSystem particleSystem, Color color, float duration, Action<bool> isDone = null)
    {
        TransformService s = particleSystem.gameObject.AddComponent<TransformService>();
        s.CURRENT_TRANSFORM = TRANSFORMS.COLOR;
        s.particleSys = particleSystem;
        s.startColor = particleSystem.startColor;
        s.targetColor = color;
        s.duration = duration;
        s.isDone = isDone;
    }

    public static void ChangeColor(Image image, Color color, float duration, Action<bool> isDone = null)
    {
        TransformService s = image.gameObject.AddComponent<TransformService>();
        s.CURRENT_TRANSFORM = TRANSFORMS.COLOR;
        s.image = image;
        s.startColor = image.color;
        s.targetColor = color;
        s.duration = duration;
        s.isDone = isDone;
    }

    public static void ChangeColor(Text text, Color color, float duration, Action<bool> isDone = null)
    {
        TransformService s = text.gameObject.AddComponent<TransformService>();
        s.CURRENT_TRANSFORM = TRANSFORMS.COLOR;
        s.text = text;
        s.startColor = text.color;
        s.targetColor = color;
        s.duration = duration;
        s.isDone = isDone;
    }

    /// <summary>
    /// The given behaviour only supplies a GameObject to host the timer; the callback fires after
    /// duration seconds.
    /// </summary>
    public static void Delay(MonoBehaviour monoBehaviour, float duration, Action<bool> isDone = null)
    {
        TransformService s = monoBehaviour.gameObject.AddComponent<TransformService>();
        s.CURRENT_TRANSFORM = TRANSFORMS.DELAY;
        s.duration = duration;
        s.isDone = isDone;
    }

    /// <summary>
    /// Takes no completion callback, so isDone stays null and nothing is notified when it ends.
    /// </summary>
    public static void CustomChangeColor(MeshFilter meshFilter, MeshRenderer meshRenderer, Color color, float duration)
    {
        TransformService s = meshFilter.gameObject.AddComponent<TransformService>();
        s.meshFilter = meshFilter;
        s.meshRenderer = meshRenderer;
        s.duration = duration;
        s.CURRENT_TRANSFORM = TRANSFORMS.CUSTOM;
        s.targetColor = color;
    }
    #endregion

}
