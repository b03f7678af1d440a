/*
 * Counts a radial fill down from full to empty over five seconds while enabled, then closes the
 * pop-up once. Disabling refills it for the next showing.
 */
using UnityEngine;
using UnityEngine.UI;

public class Revival : MonoBehaviour
{
    public Image full;

    bool isOpened;
    float fillAmount = 1;

    void OnEnable()
    {
        isOpened = true;
    }

    void Update()
    {
        if (isOpened)
            fillAmount -= Time.deltaTime / 5f;
        full.fillAmount = fillAmount;

        if (fillAmount < 0f && isOpened)
        {
            isOpened = false;
            Notification.Notify.ClosePopUp();
        }
    }

    void OnDisable()
    {
        isOpened = false;
        full.fillAmount = 1f;
        fillAmount = 1f;
    }
}
