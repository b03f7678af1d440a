/*
 * Spins the assigned character around its own up axis at 100 degrees per second, independent of
 * frame rate. The first instance to wake becomes the static Instance.
 */
using UnityEngine;

public class CharacterRotation : MonoBehaviour
{
    public static CharacterRotation Instance;
    public Transform characterTransform;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    void Update()
    {
        if (characterTransform != null)
        {
            characterTransform.Rotate(Vector3.up * 100f * Time.deltaTime, Space.Self);
        }
    }
}
