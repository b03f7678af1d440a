/*
 * Uses the same slide-in scheme for the language screen's header and home button. Start jumps them
 * to hidden positions and sets shown targets, and Update eases them toward those targets.
 */
using UnityEngine;

public class UIManagerLanguage : MonoBehaviour
{
    [Header("Rect TransForms")]
    public RectTransform header;
    public RectTransform home;

    [Range(1, 20), Header("Amount")]
    public int speed = 8;
    float amount;

    Vector2 showPos_header = new Vector2(0f, -120f);
    Vector2 showPos_home = new Vector2(0f, 185f);

    Vector2 hidePos_header = new Vector2(0f, 250f);
    Vector2 hidePos_home = new Vector2(0f, -185f);

    Vector2 targetPos_header;
    Vector2 targetPos_home;

    void Start()
    {
        MoveUIObjectsToHiddenPos();
        ShowUIObjects();
    }

    void MoveUIObjectsToHiddenPos()
    {
        header.anchoredPosition = hidePos_header;
        home.anchoredPosition = hidePos_home;
    }

    void ShowUIObjects()
    {
        targetPos_header = showPos_header;
        targetPos_home = showPos_home;
    }

    /// <summary>
    /// Only the targets change here. The elements slide away over later frames, and nothing in this
    /// class deactivates them.
    /// </summary>
    public void HideUIObjects()
    {
        targetPos_header = hidePos_header;
        targetPos_home = hidePos_home;
    }

    void Update()
    {
        amount = speed * Time.deltaTime;
        header.anchoredPosition = Vector2.Lerp(header.anchoredPosition, targetPos_header, amount);
        home.anchoredPosition = Vector2.Lerp(home.anchoredPosition, targetPos_home, amount);
    }
}
