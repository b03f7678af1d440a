/*
 * Builds colors from parts. GetAlphaFadedColor and GetColor(color, alpha) both keep RGB and
 * replace alpha, the former defaulting alpha to 0; the three-float GetColor gives alpha 1.
 */
using UnityEngine;

public static class MyColors {

    public static readonly Color zeroAlpha = new Color(1f, 1f, 1f, 0f);
    public static readonly Color oneAlpha = new Color(1f, 1f, 1f, 1f);

    public static Color GetAlphaFadedColor(Color color, float alpha = 0f) {

        return new Color(color.r, color.g, color.b, alpha);
    }

    public static Color GetColor(Color color, float alpha) {

        return new Color(color.r, color.g, color.b, alpha);
    }

    public static Color GetColor(float r, float g, float b, float a) {

        return new Color(r, g, b, a);
    }

    public static Color GetColor(float r, float g, float b) {

        return new Color(r, g, b);
    }
}
