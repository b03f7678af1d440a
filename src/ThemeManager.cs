using UnityEngine;

/// <summary>
/// Holds the shared theme index that the background and slice getters read.
/// </summary>
public class ThemeManager : MonoBehaviour
{

    public static ThemeManager instance;
    public Sprite[] backgroundSprites;
    public static int themeIndex;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            // Only the first instance picks a random index from 0 to 9, so later instances keep
            // the current theme.
            themeIndex = Random.Range(0, 10);
        }
    }

    public Sprite GetBackgroundSprite()
    {
        return backgroundSprites[themeIndex];
    }

}
