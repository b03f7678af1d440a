/*
 * On a 2D collision, pushes the other body with an impulse of 10 along this object's up vector,
 * rotated by the angle toward the other body, and draws both directions as debug rays.
 */
using UnityEngine;

public class Test : MonoBehaviour
{
    Vector2 inDirection;
    Vector2 outDirection;
    bool isCollided;


    // Update is called once per frame
    void Update()
    {
        Debug.DrawRay(transform.position, transform.up, Color.red);
        if (isCollided)
        {
            Debug.DrawRay(transform.position, inDirection, Color.yellow);
            Debug.DrawRay(transform.position, outDirection, Color.magenta);
        }
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        Rigidbody2D rigidbody = coll.gameObject.GetComponent<Rigidbody2D>();

        inDirection = coll.gameObject.transform.position - transform.position;
        inDirection = inDirection.normalized;
        float angle = GetAngle(transform.up, inDirection);

        // Vector2.Angle gives 0 to 180 with no sign, and Euler turns counterclockwise, so a body
        // directly right (angle 90) and one directly left are both pushed toward (-1, 0).
        outDirection = Quaternion.Euler(0, 0, angle) * transform.up;
        
        rigidbody.AddForce(outDirection * 10, ForceMode2D.Impulse);
        isCollided = true;
    }

    float GetAngle(Vector2 a, Vector2 b)
    {
        return Vector2.Angle(a, b);
    }
}
