/*
 * Animates the purchase screen's header and four buttons. They start at hidden positions and ease
 * into a row of shown positions. HideUIObjects sends them back out by changing only their targets.
 */
using UnityEngine;

public class UIManagerPurchase : MonoBehaviour
{
    [Header("Rect TransForms")]
    public RectTransform header;
    public RectTransform home;
    public RectTransform play;
    public RectTransform removeAd;
    public RectTransform restorePurchase;

    [Range(1, 20), Header("Amount")]
    public int speed = 8;
    float amount;

    /// <summary>
    /// The shown buttons sit in a row 240 units apart on x, at -360, -120, 120 and 360.
    /// </summary>
    Vector2 showPos_header = new Vector2(0f, -175f);
    Vector2 showPos_home = new Vector2(-360f, 0f);
    Vector2 showPos_play = new Vector2(-120f, 0f);
    Vector2 showPos_removeAd = new Vector2(120f, 0f);
    Vector2 showPos_restorePurchase = new Vector2(360f, 0f);

    Vector2 hidePos_header = new Vector2(0f, 275f);
    /// <summary>
    /// The hidden buttons sit 500 below and spread wider on x, so they fan out as they leave.
    /// </summary>
    Vector2 hidePos_home = new Vector2(-800f, -500f);
    Vector2 hidePos_play = new Vector2(-200f, -500f);
    Vector2 hidePos_removeAd = new Vector2(200f, -500f);
    Vector2 hidePos_restorePurchase = new Vector2(800f, -500f);

    Vector2 targetPos_header;
    Vector2 targetPos_home;
    Vector2 targetPos_play;
    Vector2 targetPos_removeAd;
    Vector2 targetPos_restorePurchase;

    void Start()
    {
        // Start sets the positions directly but only sets targets for the shown spots, which makes
        // the opening a slide-in rather than a jump.
        MoveUIObjectsToHiddenPos();
        ShowUIObjects();
    }

    void MoveUIObjectsToHiddenPos()
    {
        header.anchoredPosition = hidePos_header;
        home.anchoredPosition = hidePos_home;
        play.anchoredPosition = hidePos_play;
        removeAd.anchoredPosition = hidePos_removeAd;
        restorePurchase.anchoredPosition = hidePos_restorePurchase;
    }

    void ShowUIObjects()
    {
        targetPos_header = showPos_header;
        targetPos_home = showPos_home;
        targetPos_play = showPos_play;
        targetPos_removeAd = showPos_removeAd;
        targetPos_restorePurchase = showPos_restorePurchase;
    }

    public void HideUIObjects()
    {
        targetPos_header = hidePos_header;
        targetPos_home = hidePos_home;
        targetPos_play = hidePos_play;
        targetPos_removeAd = hidePos_removeAd;
        targetPos_restorePurchase = hidePos_restorePurchase;
    }

    void Update()
    {
        // The gap shrinks by a share each frame, so an element approaches its target without
        // landing on it. It lands exactly only when amount reaches 1, for example on a 0.125 s
        // frame at speed 8.
        amount = speed * Time.deltaTime;
        header.anchoredPosition = Vector2.Lerp(header.anchoredPosition, targetPos_header, amount);
        home.anchoredPosition = Vector2.Lerp(home.anchoredPosition, targetPos_home, amount);
        play.anchoredPosition = Vector2.Lerp(play.anchoredPosition, targetPos_play, amount);
        removeAd.anchoredPosition = Vector2.Lerp(removeAd.anchoredPosition, targetPos_removeAd, amount);
        restorePurchase.anchoredPosition = Vector2.Lerp(restorePurchase.anchoredPosition, targetPos_restorePurchase, amount);
    }
}
