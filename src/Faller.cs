/*
 * During active play, marks any slice entering this trigger so that it rotates and falls.
 */
using UnityEngine;

public class Faller : MonoBehaviour
{

    void OnTriggerEnter(Collider coll)
    {
        if (!GlobalData.isInGamePlay || GlobalData.isInGameOver)
        {
            return;
        }

        if (coll.gameObject.layer == Layers.slice)
        {
            SliceCollider sliceCollider = coll.GetComponent<SliceCollider>();
            sliceCollider.slice.isToRotateAndFall = true;
        }
    }

}
