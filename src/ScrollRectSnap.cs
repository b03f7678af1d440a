using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[ExecuteInEditMode]
public class ScrollRectSnap : MonoBehaviour
{
    //
    //	ScrollRect object to put on an empty GameObject along with this script.
    //
    //	This script will automatically add content to the ScrollRect and add
    //	needed components to this GameObject to make it a working ScrollRect
    //	setup.
    //

    // Used in the Create() function instead of having them inline in the
    // function. For readability.
    private static Vector3 V_0_0_0 = new Vector3(0,0,0);
    private static Vector3 V_1_1_1 = new Vector3(1,1,1);

    // The RectTransform of the ItemHolder inside the ScrollRect. Generated
    // automatically when using the Create() function.
    public RectTransform itemHolderRectTransform;

    public Vector2 padding = new Vector2(200, 0);
    public float selectedItemZposition = 300f;
    public float selectedSize = 2f;
    public float rotateSpeed = 20f;

    // This is the RectTransform of the scroll panel.
    public RectTransform scrollPanel;

    // An array of usable and generated GameObjects.
    public GameObject[] items;

    // Delegates
    public delegate void Initialize();
    public event Initialize OnInitialized;

    public delegate void PanelSelect();
    public event PanelSelect OnPanelSelect;

    public delegate void Select(GameObject item);
    public event Select OnSelect;

    public delegate void Deselect(GameObject item);
    public event Deselect OnDeselect;

    private float[] distance;       // Used by the distance calculation array (distance[item i] = distance between center and item i)
    private bool isDragging;
    private int itemDistance = 0;
    private int minItemNum = 0;
    public GameObject lastSelectedItem;
    public bool alwaysInFocus = true;
    public bool isFocus = true;


    public static ScrollRectSnap Create(List<GameObject> items, Canvas canvas, Vector3 itemHolderSize, ref List<GameObject> characterList)
    {

        //
        //  * Setting up the itemholder and scrollpanel first as gameobjects
        //

        GameObject ItemHolder = new GameObject();
        ItemHolder.name = "ItemHolder";
        ItemHolder.transform.parent = canvas.transform;
        ItemHolder.transform.localPosition = V_0_0_0;
        ItemHolder.transform.localScale = itemHolderSize;

        //
        //  * Setting up the scroll panel used in the scroll rect
        //

        GameObject ScrollPanel = new GameObject();
        ScrollPanel.name = "ScrollPanel";
        ScrollPanel.transform.parent = canvas.transform;
        ScrollPanel.transform.localScale = V_1_1_1;
        ScrollPanel.transform.parent = ItemHolder.transform;
        ScrollPanel.transform.localPosition = V_0_0_0;

        //
        //  * Using the itemsInput array and instantiate gameobject
        //    items used in the rect transform panel.
        //

        GameObject[] itemContainer = new GameObject[items.Count];
        for (int i = 0; i < items.Count; i++)
        {
            GameObject obj = Instantiate(items[i]);
            obj.name = items[i].name;

            obj.transform.SetParent(ScrollPanel.transform);

            obj.transform.localScale = V_1_1_1;
            obj.transform.localPosition = V_0_0_0;

            itemContainer[i] = obj;
            characterList.Add(obj);
        }

        //
        //  * Setting up the rect transform and it's components
        //    needed to make it work with the ScrollRect.
        //

        RectTransform itemHolderRect = ItemHolder.AddComponent<RectTransform>();

        itemHolderRect.anchorMax = V_1_1_1;
        itemHolderRect.anchorMin = new Vector2(0, 0);
        Rect itemHolderRectRect = itemHolderRect.rect;
        itemHolderRectRect.Set(0, 0, 0, 0);
        itemHolderRect.sizeDelta = itemHolderRectRect.size;

        RectTransform ScrollPanelRect = ScrollPanel.AddComponent<RectTransform>();
        ScrollPanelRect.anchorMax = new Vector2(.5f, .5f);
        ScrollPanelRect.anchorMin = new Vector2(.5f, .5f);
        Rect ScrollPanelRectRect = ScrollPanelRect.rect;
        ScrollPanelRectRect.Set(0, 0, 100, 100);
        ScrollPanelRect.sizeDelta = ScrollPanelRectRect.size;

        ScrollRect ScrollRect = ItemHolder.AddComponent<ScrollRect>();
        ScrollRect.content = ScrollPanelRect;
        ScrollRect.movementType = ScrollRect.MovementType.Unrestricted;
        ScrollRect.vertical = false;

        Image image = ItemHolder.AddComponent<Image>();

        Mask mask = ItemHolder.AddComponent<Mask>();
        mask.showMaskGraphic = false;

        ScrollRectSnap snap = ItemHolder.AddComponent<ScrollRectSnap>();
        snap.scrollPanel = ScrollPanelRect;
        snap.items = itemContainer;
        snap.itemHolderRectTransform = itemHolderRect;

        return snap;
    }

    /// <summary>
    /// Needs at least two items: the spacing between consecutive items is measured from items[0]
    /// and items[1], so fewer items throws. SetPadding must run first so that spacing reflects the
    /// padded layout.
    /// </summary>
    void Start()
    {
        SetPadding();
        distance = new float[items.Length];
        // The spacing is truncated to an int, so a fractional padding such as 150.5 snaps to
        // multiples of 150, not 150.5.
        itemDistance = (int)Mathf.Abs(items[1].GetComponent<RectTransform>().anchoredPosition.x - items[0].GetComponent<RectTransform>().anchoredPosition.x);
    }

    // Sets the positions of each item
    void SetPadding()
    {
        Vector2 tempVector = padding;

        // Item 0 stays where it is; item i is placed at i * padding.x, e.g. with padding (200, 0)
        // the items sit at 0, 200, 400 and so on. The y offset adds to the current y rather than
        // replacing it.
        for (int i = 1; i < items.Length; i++)
        {
            items[i].transform.localPosition = new Vector2(tempVector.x, items[i].transform.localPosition.y + tempVector.y);
            tempVector = tempVector + padding;
        }

        // Raised once the layout is done, so subscribers see the items in their final positions.
        if (OnInitialized != null)
        {
            OnInitialized();
        }
    }

    void Update()
    {
        // Nothing moves or changes selection while a notification is open.
        if (Notification.Notify.isOpened)
            return;
        CheckFocus();

        for (int i = 0; i < items.Length; i++)
        {
            // Distance is measured in world x from 0, not from this panel's centre, so the panel
            // is assumed to be centred on world x = 0.
            distance[i] = Mathf.Abs((0) - items[i].transform.position.x);
        }

        // On a tie, the loop below picks the last matching item as minItemNum, yet every tied item
        // is scaled up and can raise OnSelect.
        float minDistance = Mathf.Min(distance);

        for (int i = 0; i < items.Length; i++)
        {
            // When out of focus, no item counts as centred: all shrink back and receive
            // OnDeselect, while minItemNum keeps its last value.
            if (minDistance == distance[i] && isFocus)
            {
                minItemNum = i;

                // The centered item is scaled up
                items[i].transform.localScale = Vector3.Lerp(items[i].transform.localScale, new Vector3(selectedSize, selectedSize, selectedSize), 10 * Time.deltaTime);

                if (OnSelect != null)
                {
                    // OnSelect is raised only when the centred item changes, not every frame.
                    // lastSelectedItem is only updated while someone is subscribed to OnSelect.
                    if (lastSelectedItem != items[i])
                    {
                        lastSelectedItem = items[i];
                        OnSelect(items[i]);
                    }
                }
            }
            else
            {
                // The other items are scaled back down to normal size (100% in this case)
                items[i].transform.localScale = Vector3.Lerp(items[i].transform.localScale, V_1_1_1, 10 * Time.deltaTime);
                // OnDeselect is raised every frame for every item that is not centred, so handlers
                // must be cheap and tolerate repeated calls.
                if (OnDeselect != null)
                {
                    OnDeselect(items[i]);
                }
            }
        }

        if (!isDragging)
        {
            // Item i is centred when the panel is offset by -i * itemDistance, e.g. item 2 with a
            // spacing of 200 moves it to -200 * 2 = -400.
            LerpToItem(minItemNum * -itemDistance);
        }
    }

    /// <summary>
    /// Check whether this scrollsnap object is in focus
    /// </summary>
    void CheckFocus()
    {
        // Any press counts as the start of a drag, even outside this panel, so snapping pauses
        // until the button is released.
        if (Input.GetMouseButtonDown(0))
        {
            isDragging = true;

            PointerEventData pointer = new PointerEventData(EventSystem.current);
            pointer.position = Input.mousePosition;

            List<RaycastResult> raycast = new List<RaycastResult>();
            EventSystem.current.RaycastAll(pointer, raycast);

            if (raycast.Count > 0)
            {
                for (int i = 0; i < raycast.Count; i++)
                {
                    if (raycast[i].gameObject == this.gameObject)
                    {
                        // lastSelectedItem is cleared so that the next centred item raises
                        // OnSelect again. It is only cleared when OnPanelSelect has a subscriber.
                        if (OnPanelSelect != null)
                        {
                            lastSelectedItem = null;
                            OnPanelSelect();
                        }
                        // Returning here skips the button-up check and the focus update for this
                        // frame.
                        return;
                    }
                }
            }
        }
        if (Input.GetMouseButtonUp(0))
        {
            isDragging = false;
        }

        // With alwaysInFocus set, isFocus is never changed here and keeps whatever value it
        // already had.
        if (alwaysInFocus) return;

        if (Input.GetMouseButtonDown(0))
        {
            PointerEventData pointer = new PointerEventData(EventSystem.current);
            pointer.position = Input.mousePosition;

            List<RaycastResult> raycast = new List<RaycastResult>();
            EventSystem.current.RaycastAll(pointer, raycast);

            // Any UI element under the pointer gives focus, not only this panel. Focus lasts only
            // for the press frame, and every frame without a press clears it.
            if (raycast.Count > 0)
            {
                isFocus = true;
                return;
            }
        }
        isFocus = false;
        
    }

    /// <summary>
    /// Rotate the given gameObject
    /// </summary>
    void Rotate(GameObject g)
    {
        g.transform.Rotate(transform.up, rotateSpeed * Time.deltaTime);
    }

    /// <summary>
    /// Scroll to center selected item
    /// </summary>
    void LerpToItem(int position)
    {
        float newX;

        Vector2 newPosition = scrollPanel.anchoredPosition;
        // The lerp uses a frame-based factor of deltaTime * 10, so it eases in and never exactly
        // reaches the target. At 60 fps each frame covers about a sixth of the remaining gap.
        newX = Mathf.Lerp(newPosition.x, position, Time.deltaTime * 10);
        newPosition = new Vector2(newX, scrollPanel.anchoredPosition.y);

        scrollPanel.anchoredPosition = newPosition;
    }

    public void BeginDrag()
    {
        isDragging = true;
    }
    public void EndDrag()
    {
        isDragging = false;
    }
}
