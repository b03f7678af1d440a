using UnityEngine;

/// <summary>
/// During play, sends slices that reach the bottom back to the top of the pillar, and ends the game
/// when a ball reaches it.
/// </summary>
public class Recycler : MonoBehaviour
{

    public Piller piller;

    void OnTriggerEnter(Collider coll)
    {

        if (!GlobalData.isInGamePlay || GlobalData.isInGameOver)
        {
            return;
        }

        int layer = coll.gameObject.layer;

        if (layer == Layers.slice)
        {
            SliceCollider sliceCollider = coll.GetComponent<SliceCollider>();
            piller.RecycleSlice(sliceCollider.slice.gameObject);
        }

        if (layer == Layers.ballCollider)
        {
            GameManager.instance.GameOver();
            SoundManager.instance.PlaySound(SoundManager.instance.sound_GameOver);
        }
    }
}
