using UnityEngine;

/// <summary>
/// Keeps the pillar endless by moving a slice that has left the bottom to just above the current
/// top slice.
/// </summary>
public class Piller : MonoBehaviour
{

    public int totalSlice;
    public float lastSliceY;
    public float sliceToSliceDistance;
    public GameObject[] slices;
    public GameObject lastSlice;

    public Slice[] sliceScripts;

    /*
     * RECYCLE A SLICE TO THE TOP OF THE PILLER.
     */
    public void RecycleSlice(GameObject obj)
    {
        // Turning the object off and on around the move runs its disable and enable callbacks.
        obj.SetActive(false);
        Vector3 targetPos = new Vector3();
        targetPos.x = obj.transform.localPosition.x;
        // Example: with lastSliceY at 10 and a spacing of 0.5, the slice goes to 10.5, which
        // becomes the new top.
        targetPos.y = lastSliceY + sliceToSliceDistance;
        targetPos.z = obj.transform.localPosition.z;
        obj.transform.localPosition = targetPos;
        lastSliceY += sliceToSliceDistance;
        obj.SetActive(true);
    }
}
