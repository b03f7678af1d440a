/*
 * Sets the camera background to the current theme's colour once.
 */
using UnityEngine;

public class CameraColorSetter : MonoBehaviour
{

    void Start()
    {  
        gameObject.GetComponent<Camera>().backgroundColor = SliceManager.instance.GetBackgroundColor();
    }

}
