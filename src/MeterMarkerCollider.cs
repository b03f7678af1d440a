using UnityEngine;

/// <summary>
/// Lets each marker position hide at most one slice. The collider flagged to reposition also
/// advances the marker when it reaches the recycler.
/// </summary>
public class MeterMarkerCollider : MonoBehaviour
{

    [Tooltip("Only one collider should be responsible for this task")]
    public bool isToRepositionMeterMarker;

    public bool alreadyHiddenSlice;

    void OnTriggerEnter(Collider coll)
    {

        if (!GlobalData.isInGamePlay || GlobalData.isInGameOver)
        {
            return;
        }

        int layer = coll.gameObject.layer;
        
        if (layer == Layers.slice)
        {
            // The flag limits this collider to one hidden slice until MeterMarker.Reposition
            // clears it.
            if (!alreadyHiddenSlice)
            {
                alreadyHiddenSlice = true;
                SliceCollider sliceCollider = coll.GetComponent<SliceCollider>();
                sliceCollider.slice.Hide();
            }
        }
        if (layer == Layers.meterMarkerRecycler)
        {
            // Without this check, every collider reaching the recycler would advance the marker
            // once, skipping intervals.
            if (!isToRepositionMeterMarker) return;
            MeterMarker.instance.Reposition();
        }
    }

}
