/*
 * Slides four fortune wheel screen elements between hidden and shown anchored positions. Start
 * places them at their hidden spots and aims them at their shown spots, so they glide in.
 * HideUIObjects only changes the targets, and Update eases every element toward its target each
 * frame.
 */
using UnityEngine;

public class UIManagerFortuneWheel : MonoBehaviour
{
    [Header("Rect TransForms")]
    public RectTransform header;
    public RectTransform spin;
    public RectTransform home;
    public RectTransform rubyForVideo;

    [Range(1, 20), Header("Amount")]
    public int speed = 8;
    float amount;

    Vector2 showPos_header = new Vector2(0f, -175f);
    Vector2 showPos_spin = new Vector2(-310f, 360f);
    Vector2 showPos_home = new Vector2(0f, 360f);
    Vector2 showPos_rubyForVideo = new Vector2(310f, 360f);

    Vector2 hidePos_header = new Vector2(0f, 250f);
    Vector2 hidePos_spin = new Vector2(-900f, 0f);
    Vector2 hidePos_home = new Vector2(0f, -360f);
    Vector2 hidePos_rubyForVideo = new Vector2(900f, 0f);

    Vector2 targetPos_header;
    Vector2 targetPos_spin;
    Vector2 targetPos_home;
    Vector2 targetPos_rubyForVideo;
    
    void Start()
    {
        MoveUIObjectsToHiddenPos();
        ShowUIObjects();
    }

    void MoveUIObjectsToHiddenPos()
    {
        header.anchoredPosition = hidePos_header;
        spin.anchoredPosition = hidePos_spin;
        home.anchoredPosition = hidePos_home;
        rubyForVideo.anchoredPosition = hidePos_rubyForVideo;
    }

    void ShowUIObjects()
    {
        targetPos_header = showPos_header;
        targetPos_spin = showPos_spin;
        targetPos_home = showPos_home;
        targetPos_rubyForVideo = showPos_rubyForVideo;
    }

    public void HideUIObjects()
    {
        targetPos_header = hidePos_header;
        targetPos_spin = hidePos_spin;
        targetPos_home = hidePos_home;
        targetPos_rubyForVideo = hidePos_rubyForVideo;
    }

    void Update()
    {
        // Lerping from the current position closes a fixed share of the remaining gap each frame,
        // so the motion eases out. At speed 8 and 60 fps the share is about 13% per frame. Lerp
        // clamps the share at 1, so a frame long enough for amount to reach 1 snaps the element
        // straight to its target.
        amount = speed * Time.deltaTime;
        header.anchoredPosition = Vector2.Lerp(header.anchoredPosition, targetPos_header, amount);
        spin.anchoredPosition = Vector2.Lerp(spin.anchoredPosition, targetPos_spin, amount);
        home.anchoredPosition = Vector2.Lerp(home.anchoredPosition, targetPos_home, amount);
        rubyForVideo.anchoredPosition = Vector2.Lerp(rubyForVideo.anchoredPosition, targetPos_rubyForVideo, amount);
    }
}
