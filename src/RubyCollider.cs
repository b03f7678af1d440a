/*
 * Holds a reference to the ruby this collider belongs to.
 */
using UnityEngine;

public class RubyCollider : MonoBehaviour
{

    public Ruby ruby;

}
