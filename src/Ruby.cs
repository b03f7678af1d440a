using UnityEngine;

/// <summary>
/// Gem that adds a star when it meets a standing slice.
/// </summary>
public class Ruby : MonoBehaviour
{

    public GameObject particle;
    public GameObject components;

    /// <summary>
    /// A pooled gem is taken again by being enabled, so it is shown again with its particle off.
    /// </summary>
    void OnEnable()
    {
        components.SetActive(true);
        particle.SetActive(false);
    }

    void OnTriggerEnter(Collider coll)
    {
        int layer = coll.gameObject.layer;
        if (layer == Layers.slice)
        {
            SliceCollider sliceCollider = coll.gameObject.GetComponent<SliceCollider>();

            // Falling slices cannot collect it.
            if (sliceCollider.slice.isToRotateAndFall)
            {
                return;
            }

            SoundManager.instance.PlaySound(SoundManager.instance.sound_RubyGet);
            ScoreManager.instance.UpdateStar();
            components.SetActive(false);
            particle.SetActive(true);
        }
        else if (layer == Layers.recycler)
        {
            gameObject.SetActive(false);
        }
    }

}
