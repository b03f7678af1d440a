/*
 * Keeps the sound and music button icons in step with the saved settings. Each icon is refreshed
 * on Start and whenever SoundManager raises its toggle event.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundToggle : MonoBehaviour
{
    public Sprite soundOn;
    public Sprite soundOff;
    public Image soundImage;

    public Sprite musicOn;
    public Sprite musicOff;
    public Image musicImage;


    void OnEnable()
    {
        SoundManager.OnSoundToggled += OnSoundToggled;
        SoundManager.OnBgSoundToggled += OnBgSoundToggled;
    }

    void OnDisable()
    {
        SoundManager.OnSoundToggled -= OnSoundToggled;
        SoundManager.OnBgSoundToggled -= OnBgSoundToggled;
    }

    void Start()
    {
        OnSoundToggled();
        OnBgSoundToggled();
    }

    void OnSoundToggled()
    {
        // A stored 0 shows the on icon, and so does a missing key, since GetInt then returns 0.
        // Any other value shows the off icon.
        int soundFlag = PlayerPrefs.GetInt("soundKey");

        if (soundFlag == 0)
        {
            soundImage.sprite = soundOn;
        }
        else
        {
            soundImage.sprite = soundOff;
        }
    }

    void OnBgSoundToggled()
    {
        int soundFlag = PlayerPrefs.GetInt("bgSoundKey");

        if (soundFlag == 0)
        {
            musicImage.sprite = musicOn;
        }
        else
        {
            musicImage.sprite = musicOff;
        }
    }

}
