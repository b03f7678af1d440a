using UnityEngine;

/// <summary>
/// Turns taps into slice slides. A tap during normal play, when no boost is running, casts a ray
/// from the tapped point along the camera's view. A slice hit by the ray is handed to
/// SliceManager.Slide. The tap hint appears when play starts outside the tutorial and hides on the
/// first tap.
/// </summary>
public class InputManager : MonoBehaviour
{

    public static InputManager instance;
    public GameObject taptap;
    public LayerMask layer;
    public Camera cam;

    void OnEnable()
    {
        taptap.SetActive(false);
        GameManager.OnGamePlay += OnGamePlay;
    }

    void OnDisable()
    {
        GameManager.OnGamePlay -= OnGamePlay;
    }

    void OnGamePlay()
    {
        if (!GlobalData.isInTutorial)
        {
            taptap.SetActive(true);
        }
    }

    void Awake()
    {
        instance = instance == null ? this : instance;
    }

    void Update()
    {

        if (!GlobalData.isInGamePlay || GlobalData.isInGameOver || GlobalData.isInTutorial)
        {
            return;
        }

        // Taps are ignored for the whole boost.
        if (BallManager.instance.isBoosting)
        {
            return;
        }

        TakeInput();
    }

    void TakeInput()
    {
        if (Input.GetMouseButtonDown(0))
        {
            taptap.SetActive(false);
            Vector3 raycastPos = cam.ScreenToWorldPoint(Input.mousePosition);

            RaycastHit hit;
            // The ray reaches at most 12 units and only hits colliders on the layers in the layer
            // mask.
            Physics.Raycast(raycastPos, cam.transform.forward, out hit, 12f, layer);

            // A miss leaves hit's collider null, so nothing slides.
            if (hit.collider == null) return;

            SliceCollider sliceCollider = hit.collider.gameObject.GetComponent<SliceCollider>();
            SliceManager.instance.Slide(sliceCollider.slice);
        }
    }

}
