using UnityEngine;

/// <summary>
/// Shows a distance label that jumps ahead as the player climbs. Awake places it at 25 with the
/// text for 25. Each call to Reposition moves it up by the current interval and adds that interval
/// to the number shown. Reposition also lets the three child colliders hide one slice each again.
/// The tutorial turns the marker off.
/// </summary>
public class MeterMarker : MonoBehaviour
{

    public static MeterMarker instance;

    [Header("Components")]
    public GameObject components;
    public TextMesh textMesh;
    public MeshRenderer textMeshRend;

    [Header("Meter Marker Colliders")]
    public MeterMarkerCollider left;
    public MeterMarkerCollider middle;
    public MeterMarkerCollider right;
    private int meterMarkerInterval = 25;
    private int currentDistance;
    private Vector3 meterMarkerTargetPos;

    void OnEnable()
    {
        GameManager.OnTutorial += OnTutorial;
    }

    void OnDisable()
    {
        GameManager.OnTutorial -= OnTutorial;
    }

    void OnTutorial()
    {
        gameObject.SetActive(false);
    }

    void Awake()
    {
        instance = instance == null ? this : instance;

        meterMarkerTargetPos.x = components.transform.localPosition.x;
        // Local height and the distance shown both start at 25, which keeps them equal as
        // Reposition adds the same interval to both.
        meterMarkerTargetPos.y = 25f;
        meterMarkerTargetPos.z = components.transform.localPosition.z;

        components.transform.localPosition = meterMarkerTargetPos;
        
        currentDistance += meterMarkerInterval;
        textMesh.text = currentDistance.ToString() + " METERS";
    }

    public void Reposition()
    {

        meterMarkerTargetPos.x = components.transform.localPosition.x;
        // The move uses the interval from before the check below. The steps go 25, 50, 100, 200,
        // 300 and so on.
        meterMarkerTargetPos.y = components.transform.localPosition.y + meterMarkerInterval;
        meterMarkerTargetPos.z = components.transform.localPosition.z;
        components.transform.localPosition = meterMarkerTargetPos;
        
        currentDistance += meterMarkerInterval;
        textMesh.text = currentDistance.ToString() + " Meters";

        // After reaching 50 the interval becomes 50, and after reaching 100 it becomes 100 for
        // good.
        if (currentDistance == 50)
        {
            meterMarkerInterval = 50;
        }
        else if (currentDistance == 100)
        {
            meterMarkerInterval = 100;
        }

        left.alreadyHiddenSlice = false;
        middle.alreadyHiddenSlice = false;
        right.alreadyHiddenSlice = false;
    }
}
