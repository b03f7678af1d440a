using UnityEngine;

/// <summary>
/// Moves the camera rig up after the highest active ball and never back down. Update works out the
/// target height, and LateUpdate moves the rig after the balls have moved. Between StartBoostFollow
/// and EndBoostFollow it follows the first ball at a fixed distance below it instead.
/// </summary>
public class CameraFollow : MonoBehaviour
{
 
    public static CameraFollow instance;
    public Transform camComponents;
    public Camera cam;
    public Transform cameraDown;

    private float smoothingFactor = 0.2f;
    private float maxHeightInActiveBalls;
    private float camBallDistance;
    private Vector3 targetPos;
    private bool isToFollowBall = false;
    private float lastCameraHeight;
    [Range(-2f, 2f)]
    public float offset;

    private bool isToBoostFollow = false;
    private float boostFollowOffset = 2.5f;
    private Vector3 boostTargetPos;
    private float boostYPos;

    void Awake()
    {
        instance = instance == null ? this : instance;
        targetPos = camComponents.position;
        lastCameraHeight = camComponents.position.y;
        boostTargetPos = Vectors.V3_zero;
    }

    void Update()
    {

        if (!GlobalData.isInGamePlay || GlobalData.isInGameOver)
        {
            return;
        }

        if (!BallManager.instance.isAnyBallJumped)
        {
            return;
        }

        // The offset is set in the inspector and shifts the followed height within plus or minus
        // 2.
        maxHeightInActiveBalls = BallManager.instance.MaxHeightInActiveBalls() + offset;
        // This gap scales the lerp speed in LateUpdate, so the camera catches up faster the
        // further the ball is above cameraDown.
        camBallDistance = maxHeightInActiveBalls - cameraDown.position.y;
        isToFollowBall = true;

        targetPos.y = maxHeightInActiveBalls;
        // lastCameraHeight still holds last frame's rig height here, so a target below it turns
        // following off and the camera never goes down.
        if (lastCameraHeight > targetPos.y)
        {
            isToFollowBall = false;
        }

        lastCameraHeight = camComponents.position.y;

        /*
         * If Power-Up is active, follow the active ball to it's max position limit
         */

        if (isToBoostFollow)
        {
            boostTargetPos.y = BallManager.instance.ballTransforms[0].position.y - boostFollowOffset;
        }
    }

    void LateUpdate()
    {

        if (!GlobalData.isInGamePlay || GlobalData.isInGameOver)
        {
            return;
        }

        if (!BallManager.instance.isAnyBallJumped)
        {
            return;
        }

        if (isToBoostFollow)
        {
            if (boostTargetPos.y > lastCameraHeight)
            {
                // The rig only moves when the boost target is above its last height, which keeps
                // the camera from dropping during a boost.
                camComponents.position = Vector3.Lerp(camComponents.position, boostTargetPos, 5f * Time.deltaTime);
            }
            return;
        }

        if (isToFollowBall)
        {
            // Example: with a gap of 5 units and a 0.016 s frame, t is 0.2 times 5 times 0.016,
            // which is 0.016 per frame.
            camComponents.position = Vector3.Lerp(camComponents.position, targetPos, smoothingFactor * camBallDistance * Time.deltaTime);
        }
    }

    public void StartBoostFollow(float targetY)
    {
        boostYPos = targetY - boostFollowOffset;
        isToBoostFollow = true;
    }

    public void EndBoostFollow()
    {
        isToBoostFollow = false;
    }
}
