/*
 * Drives one shared modal popup and a loading progress bar on a canvas. OpenPopUp chooses the
 * button layout, labels and icon for a TYPE, stores it in CURRENT_ACTION, and plays a zoom-in.
 * Closing goes through two paths. Submit is the confirm path and ClosePopUp is the dismiss path.
 * Both run a zoom-out coroutine and then act on CURRENT_ACTION, for example reloading gameplay,
 * rating, sharing or quitting. isClicked blocks repeated confirms until a close finishes, and
 * isOpened tracks visibility. The pause popup skips the coroutines and is shown and hidden by
 * setting scale and alpha directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using com.ralvetro.services.Analytics;
using UnityEngine;
using UnityEngine.UI;

public class Notification : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake, and never replaced by later ones.
    /// </summary>
    public static Notification Notify;
    public GameObject canvas;

    /// <summary>
    /// Each value picks one layout in OpenPopUp and one follow-up in Submit and ClosePopUp.
    /// </summary>
    public enum TYPE
    {
        ERROR,
        SUCCESS,
        RATE,

        REVIVAL_BY_VIDEO,
        REVIVAL_BY_COIN,
        ERROR_REVIVAL,
        PAUSE,
        EXIT,
        DOING_GREAT
    }

    /// <summary>
    /// The close callbacks read this field when they run, after the animation waits, not when the
    /// close began. Opening another popup in between changes what they act on.
    /// </summary>
    public TYPE CURRENT_ACTION;

    public Image NotificationPanel;

    public Text UIPopUpTitle;
    public Text UIPopUpDescription;

    public GameObject UIParentPopUp;

    public GameObject UIRateImage;
    public GameObject UIVideoRevivalImage;
    public GameObject UICoinRevivalImage;
    public GameObject UISuccessImage;
    public GameObject UIErrorImage;
    public GameObject UIWowImage;
    public GameObject UIPAUSEImage;

    /// <summary>
    /// Indices 0 and 1 are always shown together as a two-choice pair, and index 2 is shown alone.
    /// buttonTexts uses the same indices, so both arrays need at least three entries.
    /// </summary>
    public GameObject[] buttons;
    public Text[] buttonTexts;

    public GameObject UIParentProgressBar;
    public GameObject UIProgressBarLoading;
    public Text UIProgressBarLoadingText;
    public Image UIProgressBarPanel;

    /// <summary>
    /// Set by Submit and cleared inside each close callback, so a second confirm during the closing
    /// animation is ignored.
    /// </summary>
    private bool isClicked;
    /// <summary>
    /// ClosingPopUp plays the pop-out zoom only while this is true.
    /// </summary>
    public bool isOpened;


    private void Awake()
    {
        if (Notify == null)
        {
            Notify = this;
        }
    }

    /// <summary>
    /// The callback receives true only after both zoom steps of ShowingProgressBar finish, so the
    /// caller can start its work at that point.
    /// </summary>
    public void ShowProgressBar(Action<bool> isShowing)
    {
        StartCoroutine(ShowingProgressBar((bool isShown) =>
        {
            isShowing(isShown);
        }));
    }

    public void HideProgressBar()
    {
        StartCoroutine(HidingProgressBar());
    }

    /// <summary>
    /// Shows the popup immediately and starts its entrance animation. The matching close comes
    /// later through Submit or ClosePopUp.
    /// </summary>
    public void OpenPopUp(string title, string description, TYPE T)
    {
        isOpened = true;

        canvas.SetActive(true);
        // The pause layout sets the panel alpha itself in ShowingPopUPPause, so the fade is
        // skipped.
        if (T != TYPE.PAUSE)
        {
            StartCoroutine(Actions.FadeTo(NotificationPanel, 0.7f, 0.2f));
        }

        UIPopUpTitle.text = title;
        UIPopUpDescription.text = description;

        // Every case sets all three buttons and all seven icons, so nothing from the previous
        // popup stays visible.
        switch (T)
        {
            case TYPE.SUCCESS:
                buttons[0].SetActive(false);
                buttons[1].SetActive(false);
                buttons[2].SetActive(true);
                buttonTexts[2].text = Localize.Instance.GetTextValue(Localize.GetMemberName<string>(() => Messages.ok));

                CURRENT_ACTION = TYPE.SUCCESS;

                UISuccessImage.SetActive(true);
                UIVideoRevivalImage.SetActive(false);
                UICoinRevivalImage.SetActive(false);
                UIErrorImage.SetActive(false);
                UIPAUSEImage.SetActive(false);
                UIRateImage.SetActive(false);
                UIWowImage.SetActive(false);

                StartCoroutine(ShowingPopUp());
                break;
            case TYPE.ERROR:
                buttons[0].SetActive(false);
                buttons[1].SetActive(false);
                buttons[2].SetActive(true);
                buttonTexts[2].text = Localize.Instance.GetTextValue(Localize.GetMemberName<string>(() => Messages.ok));

                CURRENT_ACTION = TYPE.ERROR;

                UISuccessImage.SetActive(false);
                UIVideoRevivalImage.SetActive(false);
                UICoinRevivalImage.SetActive(false);
                UIErrorImage.SetActive(true);
                UIRateImage.SetActive(false);
                UIPAUSEImage.SetActive(false);
                UIWowImage.SetActive(false);

                StartCoroutine(ShowingPopUp());
                break;
            // Looks the same as ERROR; only ClosePopUp treats it differently, reloading gameplay.
            case TYPE.ERROR_REVIVAL:
                buttons[0].SetActive(false);
                buttons[1].SetActive(false);
                buttons[2].SetActive(true);
                buttonTexts[2].text = Localize.Instance.GetTextValue(Localize.GetMemberName<string>(() => Messages.ok));

                CURRENT_ACTION = TYPE.ERROR_REVIVAL;

                UISuccessImage.SetActive(false);
                UIVideoRevivalImage.SetActive(false);
                UICoinRevivalImage.SetActive(false);
                UIErrorImage.SetActive(true);
                UIRateImage.SetActive(false);
                UIPAUSEImage.SetActive(false);
                UIWowImage.SetActive(false);

                StartCoroutine(ShowingPopUp());
                break;
            case TYPE.REVIVAL_BY_VIDEO:
                buttons[0].SetActive(true);
                buttons[1].SetActive(true);
                buttons[2].SetActive(false);

                buttonTexts[0].text = Localize.Instance.GetTextValue(Localize.GetMemberName<string>(() => Messages.resume));
                buttonTexts[1].text = Localize.Instance.GetTextValue(Localize.GetMemberName<string>(() => Messages.no));

                CURRENT_ACTION = TYPE.REVIVAL_BY_VIDEO;

                UISuccessImage.SetActive(false);
                UIVideoRevivalImage.SetActive(true);
                UICoinRevivalImage.SetActive(false);
                UIErrorImage.SetActive(false);
                UIRateImage.SetActive(false);
                UIPAUSEImage.SetActive(false);
                UIWowImage.SetActive(false);

                StartCoroutine(ShowingPopUp());
                break;
            case TYPE.REVIVAL_BY_COIN:
                buttons[0].SetActive(true);
                buttons[1].SetActive(true);
                buttons[2].SetActive(false);

                buttonTexts[0].text = Localize.Instance.GetTextValue(Localize.GetMemberName<string>(() => Messages.resume));
                buttonTexts[1].text = Localize.Instance.GetTextValue(Localize.GetMemberName<string>(() => Messages.no));

                CURRENT_ACTION = TYPE.REVIVAL_BY_COIN;

                UISuccessImage.SetActive(false);
                UIVideoRevivalImage.SetActive(false);
                UICoinRevivalImage.SetActive(true);
                UIErrorImage.SetActive(false);
                UIRateImage.SetActive(false);
                UIPAUSEImage.SetActive(false);
                UIWowImage.SetActive(false);

                StartCoroutine(ShowingPopUp());
                break;
            case TYPE.RATE:
                buttons[0].SetActive(true);
                buttons[1].SetActive(true);
                buttons[2].SetActive(false);

                buttonTexts[0].text = Localize.Instance.GetTextValue(Localize.GetMemberName<string>(() => Messages.yes));
                buttonTexts[1].text = Localize.Instance.GetTextValue(Localize.GetMemberName<string>(() => Messages.no));

                CURRENT_ACTION = TYPE.RATE;

                UISuccessImage.SetActive(false);
                UIVideoRevivalImage.SetActive(false);
                UICoinRevivalImage.SetActive(false);
                UIErrorImage.SetActive(false);
                UIRateImage.SetActive(true);
                UIPAUSEImage.SetActive(false);
                UIWowImage.SetActive(false);

                StartCoroutine(ShowingPopUp());
                break;
            case TYPE.PAUSE:
                buttons[0].SetActive(false);
                buttons[1].SetActive(false);
                buttons[2].SetActive(true);

                buttonTexts[2].text = Localize.Instance.GetTextValue(Localize.GetMemberName<string>(() => Messages.resume));

                CURRENT_ACTION = TYPE.PAUSE;

                UISuccessImage.SetActive(false);
                UIVideoRevivalImage.SetActive(false);
                UICoinRevivalImage.SetActive(false);
                UIErrorImage.SetActive(false);
                UIRateImage.SetActive(false);
                UIPAUSEImage.SetActive(true);
                UIWowImage.SetActive(false);

                // The pause popup is scaled to full size directly, with no zoom coroutine.
                UIPAUSEImage.transform.localScale = PV.VECTOR_1;

                ShowingPopUPPause();
                break;
            // The exit prompt reuses the error icon.
            case TYPE.EXIT:
                buttons[0].SetActive(true);
                buttons[1].SetActive(true);
                buttons[2].SetActive(false);

                buttonTexts[0].text = Localize.Instance.GetTextValue(Localize.GetMemberName<string>(() => Messages.yes));
                buttonTexts[1].text = Localize.Instance.GetTextValue(Localize.GetMemberName<string>(() => Messages.no));

                CURRENT_ACTION = TYPE.EXIT;

                UISuccessImage.SetActive(false);
                UIVideoRevivalImage.SetActive(false);
                UICoinRevivalImage.SetActive(false);
                UIErrorImage.SetActive(true);
                UIRateImage.SetActive(false);
                UIPAUSEImage.SetActive(false);
                UIWowImage.SetActive(false);

                StartCoroutine(ShowingPopUp());
                break;
            case TYPE.DOING_GREAT:
                buttons[0].SetActive(true);
                buttons[1].SetActive(true);
                buttons[2].SetActive(false);

                buttonTexts[0].text = Localize.Instance.GetTextValue(Localize.GetMemberName<string>(() => Messages.share));
                buttonTexts[1].text = Localize.Instance.GetTextValue(Localize.GetMemberName<string>(() => Messages.no));

                CURRENT_ACTION = TYPE.DOING_GREAT;

                UISuccessImage.SetActive(false);
                UIVideoRevivalImage.SetActive(false);
                UICoinRevivalImage.SetActive(false);
                UIErrorImage.SetActive(false);
                UIRateImage.SetActive(false);
                UIPAUSEImage.SetActive(false);
                UIWowImage.SetActive(true);

                StartCoroutine(ShowingPopUp());
                break;
        }
    }

    /// <summary>
    /// The dismiss path. If time is frozen, the game resumes first. Pause closes instantly through
    /// ClosePopUpPause. Every other type animates out and then runs its follow-up.
    /// </summary>
    public void ClosePopUp()
    {
        if (Time.timeScale == 0)
        {
            GameManager.instance.Resume();
        }

        if (CURRENT_ACTION == TYPE.PAUSE)
        {
            GlobalData.isInPause = false;
            isClicked = false;
            ClosePopUpPause();
            return;
        }
        StartCoroutine(ClosingPopUp((bool isClosed) =>
        {
            GlobalData.isInPause = false;
            isClicked = false;
            // Closing any revival-type popup lets AdExpert check its periodic revival offer and
            // reloads the gameplay level.
            if (CURRENT_ACTION == TYPE.REVIVAL_BY_VIDEO || CURRENT_ACTION == TYPE.REVIVAL_BY_COIN || CURRENT_ACTION == TYPE.ERROR_REVIVAL)
            {
                AdExpert.instance.CheckToOfferPeriodicRevival();
                Navigation.instance.LoadLevel(Navigation.LEVEL.GAMEPLAY);
            }
            // Dismissing the rate prompt only advances RateApp's counter; rating itself happens in
            // Submit.
            if (CURRENT_ACTION == TYPE.RATE)
            {
                RateApp.IncreaseRateGamePlay();
            }
        }));
    }

    /// <summary>
    /// Plays only the closing animation and reports true when done, with no type-specific
    /// follow-up. Submit builds its own actions on this.
    /// </summary>
    public void ClosePopUp(Action<bool> done)
    {
        StartCoroutine(ClosingPopUp((bool isClosed) =>
        {
            done(isClosed);
        }));
    }

    /// <summary>
    /// Hides the pause popup at once. It resets the scale to zero and the panel alpha to 0 so the
    /// next opening starts from a hidden state.
    /// </summary>
    public void ClosePopUpPause()
    {
        UIParentPopUp.transform.localScale = PV.VECTOR_0;
        NotificationPanel.color = new Color(NotificationPanel.color.r,
                                             NotificationPanel.color.g,
                                             NotificationPanel.color.b, 0);
        canvas.SetActive(false);
        isOpened = false;
        GlobalData.isInPause = false;
    }

    /// <summary>
    /// The confirm path. The isClicked guard makes repeated calls do nothing until the running
    /// close callback clears it.
    /// </summary>
    public void Submit()
    {
        if (!isClicked)
        {
            isClicked = true;
            switch (CURRENT_ACTION)
            {
                case TYPE.SUCCESS:
                    ClosePopUp((bool isClosed) =>
                    {
                        isClicked = false;
                    });
                    break;
                case TYPE.ERROR:
                    ClosePopUp((bool isClosed) =>
                    {
                        isClicked = false;
                    });
                    break;
                // The game sets no price for a coin revival, so confirming it closes like a failed
                // revival.
                case TYPE.REVIVAL_BY_COIN:
                case TYPE.ERROR_REVIVAL:
                    ClosePopUp((bool isClosed) =>
                    {
                        isClicked = false;
                        Navigation.instance.LoadLevel(Navigation.LEVEL.GAMEPLAY);
                    });
                    break;
                case TYPE.RATE:
                    ClosePopUp((bool isClosed) =>
                    {
                        RateApp.Rate();
                        isClicked = false;
                    });
                    break;
                case TYPE.REVIVAL_BY_VIDEO:
                    ClosePopUp((bool isClosed) =>
                    {
                        AnalyticsService.Report("Expert_Revival_Took_By_Video");
                        GameManager.instance.ExpertRevival();
                        isClicked = false;
                    });
                    break;
                // Resumes the game before the animated close. It uses ClosingPopUp instead of the
                // instant ClosePopUpPause used by the dismiss path.
                case TYPE.PAUSE:
                    GameManager.instance.Resume();
                    ClosePopUp((bool isClosed) =>
                    {
                        GlobalData.isInPause = false;
                        isClicked = false;
                    });
                    break;
                case TYPE.EXIT:
                    ClosePopUp((bool isClosed) =>
                    {
                        isClicked = false;
                        Application.Quit();
                    });
                    break;
                // After closing, shares the last gameplay score through FBActionHandler.
                case TYPE.DOING_GREAT:
                    ClosePopUp((bool isClosed) =>
                    {
                        isClicked = false;
                        FBActionHandler.Instance.ShareScoreOnFB(Stats.GetLastGamePlayScore());
                    });
                    break;
            }
        }
    }

    /// <summary>
    /// Shows the pause popup in one step with no waits. It also sets the progress-bar panel alpha
    /// back to 1, which HidingProgressBar fades down.
    /// </summary>
    private void ShowingPopUPPause()
    {
        canvas.SetActive(true);
        NotificationPanel.color = Colors.Alpha(NotificationPanel.color, 220);
        UIParentPopUp.transform.localScale = PV.VECTOR_1;
        UIProgressBarPanel.color = new Color(UIProgressBarPanel.color.r,
                                             UIProgressBarPanel.color.g,
                                             UIProgressBarPanel.color.b, 1);
    }

    /// <summary>
    /// Fades in the backdrop, then zooms the loader past full size and back. It waits
    /// PV.WAIT_FOR_P2 after each zoom before fading in the text and reporting true.
    /// </summary>
    private IEnumerator ShowingProgressBar(Action<bool> isShown)
    {
        canvas.SetActive(true);
        StartCoroutine(Actions.FadeTo(NotificationPanel, 0.7f, 0.2f));
        UIParentProgressBar.SetActive(true);
        StartCoroutine(Actions.ZoomTo(UIProgressBarLoading, PV.VECTOR_1_P3, 0.2f));
        yield return PV.WAIT_FOR_P2;
        StartCoroutine(Actions.ZoomTo(UIProgressBarLoading, PV.VECTOR_1, 0.2f));
        yield return PV.WAIT_FOR_P2;
        StartCoroutine(Actions.FadeTo(UIProgressBarLoadingText, 1.2f, 0.2f));
        isShown(true);
    }

    /// <summary>
    /// Plays the reverse pop, then shrinks the loader to zero while fading the text and panel out.
    /// The bar is deactivated only after the second wait, so the fade is visible.
    /// </summary>
    private IEnumerator HidingProgressBar()
    {
        StartCoroutine(Actions.ZoomTo(UIProgressBarLoading, PV.VECTOR_1_P3, 0.2f));
        yield return PV.WAIT_FOR_P2;
        StartCoroutine(Actions.ZoomTo(UIProgressBarLoading, PV.VECTOR_0, 0.2f));
        StartCoroutine(Actions.FadeTo(UIProgressBarLoadingText, -0.1f, 0.2f));
        StartCoroutine(Actions.FadeTo(UIProgressBarPanel, -0.1f, 0.2f));
        yield return PV.WAIT_FOR_P2;
        UIParentProgressBar.SetActive(false);
    }

    /// <summary>
    /// Sets the backdrop colour, then zooms the popup past full size and back to VECTOR_1.
    /// </summary>
    private IEnumerator ShowingPopUp()
    {
        NotificationPanel.color = Color.black;
        StartCoroutine(Actions.ZoomTo(UIParentPopUp, PV.VECTOR_1_P3, 0.2f));
        yield return PV.WAIT_FOR_P2;
        StartCoroutine(Actions.ZoomTo(UIParentPopUp, PV.VECTOR_1, 0.2f));
    }

    /// <summary>
    /// When the popup is not marked open, the pop-out zoom is skipped, but it still shrinks, fades,
    /// hides the canvas and calls back.
    /// </summary>
    private IEnumerator ClosingPopUp(Action<bool> isClosed)
    {
        if (isOpened)
        {
            StartCoroutine(Actions.ZoomTo(UIParentPopUp, PV.VECTOR_1_P3, 0.2f));
        }
        yield return PV.WAIT_FOR_P2;
        StartCoroutine(Actions.ZoomTo(UIParentPopUp, PV.VECTOR_0, 0.2f));
        StartCoroutine(Actions.FadeTo(NotificationPanel, -0.1f, 0.2f));
        yield return PV.WAIT_FOR_P2;
        // isOpened is cleared before the callback, so callbacks that reopen a popup see a closed
        // state.
        isOpened = false;
        canvas.SetActive(false);
        isClosed(true);
        yield return null;
    }
}
