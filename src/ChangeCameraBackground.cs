/*
 * Puts the current theme's background sprite on this renderer once.
 */
using UnityEngine;

public class ChangeCameraBackground : MonoBehaviour
{

    void Start()
    {  
        gameObject.GetComponent<SpriteRenderer>().sprite = ThemeManager.instance.GetBackgroundSprite();
    }

}
