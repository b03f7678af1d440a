/*
 * Gives the ball's body squash-and-stretch and spin effects, driven by calls from outside that
 * pass how far a jump or boost has progressed. JumpStart squashes the scale at once, Jumped picks
 * a target scale and speed, and Update eases the scale toward that target every frame. Jump flips
 * rotate the holder child, while boost spins rotate this object itself.
 */
using UnityEngine;

public class Body : MonoBehaviour
{

    public Transform holder;

    /// <summary>
    /// Squashed shape applied instantly by JumpStart at the start of a jump.
    /// </summary>
    private Vector3 downScale = new Vector3(1f, 0.7f, 1f);
    private Vector3 upScale = new Vector3(1f, 1.3f, 1f);
    private Vector3 normalScale = new Vector3(1f, 1f, 1f);
    private Vector3 targetScale;

    private float upSpeed = 40f;
    private float normalSpeed = 20f;
    private float targetSpeed;

    private Quaternion defaultRotation;
    private Quaternion identityRotation;

    private float rotation;

    void Start()
    {
        targetScale = normalScale;
        targetSpeed = normalSpeed;
        defaultRotation = Quaternion.Euler(0f, -90f, 0f);
        identityRotation = Quaternion.Euler(0f, 0f, 0f);
    }

    /// <summary>
    /// percentage is the jump progress. Without the rotate animation, the body stretches fast
    /// during the first quarter and relaxes during the second. With it, the holder turns one full
    /// flip over the first 60 percent, so 0.3 gives 180 degrees. At any other progress the holder
    /// snaps back to its default facing.
    /// </summary>
    public void Jumped(float percentage, bool isToDoRotateAnim)
    {
        if (!isToDoRotateAnim && percentage > 0f && percentage < 0.25f)
        {
            targetScale = upScale;
            targetSpeed = upSpeed;
        }
        else if (!isToDoRotateAnim && percentage > 0.25f && percentage < 0.5f)
        {
            targetScale = normalScale;
            targetSpeed = normalSpeed;
        }

        if (isToDoRotateAnim && percentage > 0f && percentage < 0.6f)
        {
            rotation = 360f * (percentage / 0.6f);
            holder.localRotation = Quaternion.Euler(rotation , -90f, 0f);
        }
        else
        {
            holder.localRotation = defaultRotation;
        }
    }

    void Update()
    {
        DoScale();
    }

    void DoScale()
    {
        // t is targetSpeed times frame time, so at 40 and a 0.016 s frame each frame closes 64
        // percent of the gap. At 20 it closes 32 percent.
        transform.localScale = Vector3.Lerp(transform.localScale, targetScale, targetSpeed * Time.deltaTime);
    }

    /*
     * Utilities
     */
    public void JumpStart()
    {
        transform.localScale = downScale;
    }

    public void BoostStart()
    {
        targetScale = normalScale;
        targetSpeed = 40f;
        holder.localRotation = defaultRotation;
    }

    public void Boosting(float percentage)
    {
        // Two full turns over the boost: a percentage of 0.5 gives 360 degrees.
        rotation = 360f * percentage * 2f;
        transform.localRotation = Quaternion.AngleAxis(rotation, Vector3.up);
    }

    public void BoostEnd()
    {

        transform.localRotation = identityRotation;
    }
}
