using System.Globalization;
using UnityEngine;

/// <summary>
/// Small helpers called as U.Method(...). They are plain static methods, not extensions, so they
/// never compete with the extension methods of the same name in ExtensionMethods.
/// </summary>
public static class U
{
    public static void SetAlpha(SpriteRenderer spriteRenderer, float alpha)
    {
        spriteRenderer.color = WithAlpha(spriteRenderer.color, alpha);
    }

    public static float GetAlpha(SpriteRenderer spriteRenderer)
    {
        return spriteRenderer.color.a;
    }

    public static Color WithAlpha(Color color, float alpha)
    {
        return new Color(color.r, color.g, color.b, alpha);
    }

    /// <summary>
    /// Reads "RRGGBB" or "RRGGBBAA", with or without a leading '#', e.g. "3450ff"; without an alpha
    /// pair the colour is opaque.
    /// </summary>
    public static Color HexToColor(string hex)
    {
        hex = hex.TrimStart('#');
        float r = byte.Parse(hex.Substring(0, 2), NumberStyles.HexNumber) / 255f;
        float g = byte.Parse(hex.Substring(2, 2), NumberStyles.HexNumber) / 255f;
        float b = byte.Parse(hex.Substring(4, 2), NumberStyles.HexNumber) / 255f;
        float a = 1f;
        if (hex.Length >= 8)
        {
            a = byte.Parse(hex.Substring(6, 2), NumberStyles.HexNumber) / 255f;
        }
        return new Color(r, g, b, a);
    }

    /// <summary>
    /// Modulo that never goes negative, e.g. RealModulo(-1, 4) is 3 where -1 % 4 is -1.
    /// </summary>
    public static int RealModulo(int a, int b)
    {
        return ((a % b) + b) % b;
    }
}
