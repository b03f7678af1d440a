/*
 * Moves each background layer horizontally by a fraction of how far its target moved since the
 * last frame, which gives a parallax effect. Parallaxing runs every Parallax in LateUpdate, after
 * other scripts have moved the target this frame. ResetTarget returns the layers to the origin
 * before giving them a new target.
 */
using UnityEngine;

/// <summary>
/// Moves the supplied objects in by the given amount
/// </summary>
public class Parallaxing : MonoBehaviour
{ //Gradually moves background objects for parallaxing effect

    [SerializeField]
    private Parallax[] parallaxObjects;
    int total;

    void Awake()
    {
        // The count is read once, when the object wakes.
        total = parallaxObjects.Length;
    }

    public void ResetTarget(Transform target)
    {
        for (int i = 0; i < total; i++)
        {
            if (parallaxObjects[i] != null)
            {
                parallaxObjects[i].ResetTargetPos();
                parallaxObjects[i].SetTarget(target);
            }
        }
    }

    void LateUpdate()
    {
        for (int i = 0; i < total; i++)
        {
            parallaxObjects[i].Run();
        }
    }
}


[System.Serializable]
public class Parallax
{
    [SerializeField]
    private Transform objectToParallax;
    [SerializeField]
	private Transform target;
    [Range(0f, 1f)][SerializeField]
    private float parallaxFactor; //supply the factor to parallax by (larger number = faster)

    private Vector3 previousTargetPos; //track the player's last position
    private Vector3 targetPos;

    /// <summary>
    /// Because previousTargetPos is zeroed, the first Run after a reset moves the layer by target.x
    /// times the factor.
    /// </summary>
    public void ResetTargetPos()
    {
        objectToParallax.position = Vectors.V3_zero;
        previousTargetPos = Vectors.V3_zero;
        targetPos = Vectors.V3_zero;
    }

    public void SetTarget(Transform t)
    {
        target = t;
    }

    public void Run()
    {
        // With a factor of 0.5, a target moving from x=2 to x=6 shifts the layer 2 units right,
        // while y and z stay put.
        float deltaMovement = (target.position.x - previousTargetPos.x) * parallaxFactor;
        targetPos.x = objectToParallax.position.x + deltaMovement;
        targetPos.y = objectToParallax.position.y;
        targetPos.z = objectToParallax.position.z;
        objectToParallax.position = targetPos;

        // Storing the whole position keeps the next frame's delta measured from this frame.
        previousTargetPos = target.position;
    }
}
