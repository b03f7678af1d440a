using UnityEngine;

/// <summary>
/// Waits for the first tap during play and then eases this object toward a fixed local position. It
/// stops once the height is within 0.02 of that position.
/// </summary>
public class FallerManager : MonoBehaviour
{

    private float speed = 1f;
    private Vector3 targetPos = new Vector3(0.04803631f, -4.169195f, -0.1030146f);
    private bool reachedTarget = false;
    private bool isClicked = false;

    void Update()
    {

        if (!GlobalData.isInGamePlay || GlobalData.isInGameOver)
        {
            return;
        }

        // The click is latched, so movement continues after the button is released.
        if (Input.GetMouseButtonDown(0)) isClicked = true;
        if (!isClicked)
        {
            return;
        }

        if (reachedTarget) return;
        if (!reachedTarget)
        {
            // Each frame covers speed times frame time of the remaining gap, so the object slows
            // as it nears the target and never lands on it exactly. The threshold below ends the
            // motion.
            transform.localPosition = Vector3.Lerp(transform.localPosition, targetPos, speed * Time.deltaTime);
        }

        if (Mathf.Abs(targetPos.y - transform.localPosition.y) < 0.02f )
        {
            reachedTarget = true;
        }
    }
}
