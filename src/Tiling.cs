/*
 * Makes a horizontally endless background from three copies of one sprite: the center, plus clones
 * one sprite width to its left and right. Each frame it checks the camera against edges derived
 * from the center tile. When the camera nears either end, the tile on the far side jumps past the
 * near one and the three references rotate, so the camera always stays over the middle tile. With
 * reverseScale set, neighbours are mirrored so adjacent tiles alternate in facing.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class Tiling : MonoBehaviour
{
    public bool reverseScale = false;


    private float spriteWidth;
    private float camHorizontalExtend;
    private float leftEdgePos;
    private float rightEdgePos;
    /// <summary>
    /// Margin in world units: a tile is moved this far before the camera's view reaches the end of
    /// the outer tile.
    /// </summary>
    private int offsetX = 2;

    private Camera cam;
    private Transform camTransform;
    private Transform centralTransform;
    private Transform leftTransform;
    private Transform rightTransform;

    void Awake()
    {
        cam = Camera.main;
        camTransform = cam.transform;

        centralTransform = transform;
        AssignName(centralTransform, "Center");
    }

    void Start()
    {
        // camHorizontalExtend is half the orthographic view width; for size 5 and aspect 16/9 it
        // is about 8.89.
        spriteWidth = GetComponent<SpriteRenderer>().bounds.size.x;
        camHorizontalExtend = cam.orthographicSize * cam.aspect;

        //set up left and right ground
        leftTransform = Instantiate(centralTransform,
            new Vector3(centralTransform.position.x - spriteWidth, centralTransform.position.y, centralTransform.position.z),
            centralTransform.rotation);
        // Instantiate copies this Tiling script too; removing it keeps each clone from building
        // neighbours of its own.
        Destroy(leftTransform.GetComponent<Tiling>());
        // Under the same parent with the center's local scale, all three tiles share one scale
        // space and stay spriteWidth apart.
        leftTransform.parent = centralTransform.parent;
        leftTransform.localScale = centralTransform.localScale;
        if (reverseScale)
        {
            HorizontalFlip(leftTransform);
        }
        AssignName(leftTransform, "Left");

        rightTransform = Instantiate(centralTransform,
            new Vector3(centralTransform.position.x + spriteWidth, centralTransform.position.y, centralTransform.position.z),
            centralTransform.rotation);
        Destroy(rightTransform.GetComponent<Tiling>());
        rightTransform.parent = centralTransform.parent;
        rightTransform.localScale = centralTransform.localScale;
        if (reverseScale)
        {
            HorizontalFlip(rightTransform);
        }
        AssignName(rightTransform, "Right");

        //set up the edges
        leftEdgePos = centralTransform.position.x - spriteWidth - spriteWidth / 2 + camHorizontalExtend;
        // Each edge is the outer end of a side tile (center ± 1.5 widths), pulled inward by half
        // the view. With width 10, view half-width 8 and center at 0, leftEdgePos is -7.
        rightEdgePos = centralTransform.position.x + spriteWidth + spriteWidth / 2 - camHorizontalExtend;
    }

    void Update()
    {
        // Recomputed every frame because centralTransform changes to another tile after each swap.
        leftEdgePos = centralTransform.position.x - spriteWidth - spriteWidth / 2 + camHorizontalExtend;
        rightEdgePos = centralTransform.position.x + spriteWidth + spriteWidth / 2 - camHorizontalExtend;

        // With the example numbers this triggers once camera x is at or below -5, when the view's
        // left side is at -13 and the left tile still reaches -15.
        if (camTransform.position.x - offsetX <= leftEdgePos)
        {
            // The right tile moves to the far left. It was mirrored relative to the center, so
            // flipping it again matches it to the center, keeping the alternation next to the
            // flipped left tile.
            rightTransform.position = new Vector3(leftTransform.position.x - spriteWidth, leftTransform.position.y, leftTransform.position.z);
            if (reverseScale)
            {
                HorizontalFlip(rightTransform);
            }

            // Rotate roles: old left becomes center, the moved tile becomes left, old center
            // becomes right.
            Transform temp = centralTransform;
            centralTransform = leftTransform;
            leftTransform = rightTransform;
            rightTransform = temp;
        }
        else if (camTransform.position.x + offsetX >= rightEdgePos)
        {
            // Mirror of the left case: the left tile jumps past the right tile and roles rotate
            // the other way.
            leftTransform.position = new Vector3(rightTransform.position.x + spriteWidth, rightTransform.position.y, rightTransform.position.z);
            if (reverseScale)
            {
                HorizontalFlip(leftTransform);
            }

            Transform temp = centralTransform;
            centralTransform = rightTransform;
            rightTransform = leftTransform;
            leftTransform = temp;
        }
    }

    void HorizontalFlip(Transform tranform)
    {
        tranform.localScale = new Vector3(tranform.localScale.x * -1, tranform.localScale.y, tranform.localScale.z);
    }

    void AssignName(Transform t, string name)
    {
        t.name = name;
    }
}
