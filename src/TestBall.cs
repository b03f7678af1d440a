/*
 * Moves the object right at speed units per second by setting its transform directly each frame,
 * not through the rigidbody.
 */
using UnityEngine;

public class TestBall : MonoBehaviour
{
    public Rigidbody2D rb;

    public float speed = 2f;

    Vector2 direction;
    Vector2 pos;

    void Start()
    {
        pos = transform.position;
        direction = Vector2.right;
    }

	// Update is called once per frame
	void Update ()
    {
        
        transform.position = (pos + direction * speed * Time.deltaTime);
        pos = transform.position;
	}
}
