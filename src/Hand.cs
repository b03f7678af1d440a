using UnityEngine;

/// <summary>
/// Makes the hand bob along a small sine curve during the first half of a ball jump. In the second
/// half it eases the hand to a raised rest height.
/// </summary>
public class Hand : MonoBehaviour
{

    private float moveSpeed = 1f;
    private float moveHeight = 0.001f;
    private float moveDuration = 0.2f;
    private float moveTime;
    private float jumpDeltaY;
    private Vector3 targetPos;
    private Vector3 upTargetPos;

    void Start()
    {
        // The rest position keeps the hand's starting x and z and uses moveHeight as its height.
        upTargetPos = new Vector3(transform.localPosition.x, moveHeight, transform.localPosition.z);
    }

    void MoveHand()
    {
        // moveTime grows by 1 every 0.2 s, so the sine covers half a period in that time. It peaks
        // at 0.001 when moveTime is 0.5.
        jumpDeltaY = Mathf.Sin(Mathf.PI * moveTime * moveSpeed) * moveHeight;
        targetPos.x = transform.localPosition.x;
        targetPos.y = jumpDeltaY;
        targetPos.z = transform.localPosition.z;
        transform.localPosition = targetPos;
        // moveTime is never reset here, so each jump carries on from the phase the last jump
        // reached.
        moveTime += Time.deltaTime / moveDuration;
    }

    public void BallJumped(float percentage)
    {
        if (percentage < 0.5f)
        {
            MoveHand();
        }
        else
        {
            transform.localPosition = Vector3.Lerp(transform.localPosition, upTargetPos, 20f * Time.deltaTime);
        }
    }

    /*
     * Utilities
     */
    public void BoostStart()
    {
        transform.localPosition = Vectors.V3_zero;
    }

}
