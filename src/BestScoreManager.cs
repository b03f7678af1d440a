/*
 * Runs a best-score celebration on the menu. On Start it hides the badge, text and particles,
 * then, unless the menu UI is disabled, checks whether the last game's score equals the stored
 * best. The first best ever recorded is only remembered, not celebrated; later bests are
 * celebrated once per score value, by using the score as a string key in PlayerPrefs. The
 * celebration shrinks the badge from 8x to 0.8x over 0.2 seconds, then shows the text. A
 * GameManager play event hides everything again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BestScoreManager : MonoBehaviour
{
    const string KEY_SKIP_FIRST_BEST = "KeySkipFirstBest";

    public GameObject bestScoreParent;
    public ParticleSystem[] bestScoreParticlesHighEnd;
    public GameObject bestScoreBadgeGO;
    public Image bestScoreBadgeImage;
    public RectTransform bestScoreBadgeRect;
    public GameObject bestScoreText;

    Vector3 zoomedScale = new Vector3(8f, 8f, 1f);
    Vector3 normalScale = new Vector3(0.8f, 0.8f, 1f);

    void OnEnable()
    {
        GameManager.OnGamePlay += OnGamePlay;
    }

    void OnDisable()
    {
        GameManager.OnGamePlay -= OnGamePlay;
    }

    void OnGamePlay()
    {
        DisableAll();
    }

    void Start()
    {
        DisableAll();

        if (!GlobalData.disableMenuUI)
        {
            CheckToShowBestScoreCelebration();
        }
    }

    void DisableAll()
    {
        bestScoreParent.SetActive(false);
        bestScoreBadgeGO.SetActive(false);
        bestScoreText.SetActive(false);

        for (int i = 0; i < bestScoreParticlesHighEnd.Length; i++)
        {
            bestScoreParticlesHighEnd[i].Stop();
            bestScoreParticlesHighEnd[i].gameObject.SetActive(false);
        }
    }

    void CheckToShowBestScoreCelebration()
    {
        // A zero score never celebrates, even when the stored best is also zero.
        if (Stats.GetLastGamePlayScore() != 0 && Stats.GetLastGamePlayScore() == Stats.GetBestScore("Default"))
        {
            if (PlayerPrefs.HasKey(KEY_SKIP_FIRST_BEST))
            {
                // The key is the score itself, such as "42", so reaching 42 as best a second time
                // does not replay the effects.
                if (!PlayerPrefs.HasKey(Stats.GetLastGamePlayScore().ToString()))
                {
                    PlayerPrefs.SetInt(Stats.GetLastGamePlayScore().ToString(), 1);
                    ZoomOut();

                    for (int i = 0; i < bestScoreParticlesHighEnd.Length; i++)
                    {
                        bestScoreParticlesHighEnd[i].gameObject.SetActive(true);
                        // Stopping before Play restarts particles that may still be running.
                        bestScoreParticlesHighEnd[i].Stop();
                        bestScoreParticlesHighEnd[i].Play();
                    }
                    SoundManager.instance.PlaySound(SoundManager.instance.sound_HighScore);
					com.ralvetro.services.PushNotificationService.PushNotificationHandler.Instance.SetPlayerExpertise(Stats.GetLastGamePlayScore());
                }
            }
            else
            {
                // The first best is marked as seen without any effects, and its score key is
                // stored too, so it will not celebrate later either.
                PlayerPrefs.SetInt(KEY_SKIP_FIRST_BEST, 1);
                PlayerPrefs.SetInt(Stats.GetLastGamePlayScore().ToString(), 1);
            }
        }
    }

    void ZoomOut()
    {
        bestScoreBadgeRect.localScale = zoomedScale;
        bestScoreBadgeGO.SetActive(true);
        StartCoroutine(ZoomingOut());
    }

    IEnumerator ZoomingOut()
    {
        float time = 0.2f;
        // t grows by frame time, so the loop usually ends just past 0.2 seconds without reaching a
        // percentage of 1. The assignment after the loop then snaps the badge to normal scale.
        for (float t = 0f; t <= time; t+= Time.deltaTime)
        {
            float percentage = t / time;
            bestScoreBadgeRect.localScale = Vector3.Lerp(zoomedScale, normalScale, percentage); 
            yield return null;
        }
        bestScoreBadgeRect.localScale = normalScale;
        bestScoreText.SetActive(true);
    }
}
