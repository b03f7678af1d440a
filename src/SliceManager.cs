using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Controls which slices are slid out, and serves theme meshes and backgrounds picked by the shared
/// theme index. Slide keeps the slid-out slices in a queue, oldest first. ChangeTheme runs on game
/// over and moves the index on for the next round.
/// </summary>
public class SliceManager : MonoBehaviour
{

    public static SliceManager instance;
    public Slice currentSlice;
    public Slice lastSlice;
    public Mesh[] sliceMeshes;
    public Mesh[] sliceMeshesLighter;
    public Color[] backgroundColors;
    public Sprite[] backgroundSprites;
    public Queue<Slice> previousSlices = new Queue<Slice>();

    void Awake()
    {
        instance = instance == null ? this : instance;
    }

    void OnEnable()
    {
        GameManager.OnGameOver += ChangeTheme;
    }

    void OnDisable()
    {
        GameManager.OnGameOver -= ChangeTheme;
    }

    public void Slide(Slice slice)
    {
        // A slice already out is in the queue once and stays there.
        if (slice.isOutSide)
        {
            return;
        }
        // At most one slice per active ball stays out. With two balls and two slices out, the
        // oldest slides back in before the new one goes out. With one ball, each tap swaps which
        // slice is out.
        if (previousSlices.Count > Difficulty.instance.numberOfActiveBalls - 1)
        {
            Slice sliceToSlideIn = previousSlices.Dequeue();
            sliceToSlideIn.SlideIn();
        }
        slice.SlideOut();
        previousSlices.Enqueue(slice);
    }

    public Mesh GetSliceMeshDefault()
    {
        return sliceMeshes[ThemeManager.themeIndex];
    }

    public Mesh GetSliceMeshLight()
    {
        return sliceMeshesLighter[ThemeManager.themeIndex];
    }

    public Color GetBackgroundColor()
    {
        return backgroundColors[ThemeManager.themeIndex];
    }

    public Sprite GetBackgroundSprite()
    {
        return backgroundSprites[ThemeManager.themeIndex];
    }

    /// <summary>
    /// Wraps at the number of slice meshes: with 4 meshes, index 3 goes to 0.
    /// </summary>
    public void ChangeTheme()
    {
        ThemeManager.themeIndex++;
        ThemeManager.themeIndex %= sliceMeshes.Length;
    }

}
