/*
 * Logs this object's speed each frame: distance moved since last frame over frame time.
 */
using UnityEngine;

public class Speed : MonoBehaviour
{
    Vector3 previous;
    float velocity;

    private void Update()
    {
        velocity = (transform.position - previous).magnitude / Time.deltaTime;
        previous = transform.position;
        Debug.Log(velocity);
    }
}
