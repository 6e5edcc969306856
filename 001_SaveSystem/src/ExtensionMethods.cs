using System;
using System.Collections.Generic;
using UnityEngine;

public static class ExtensionMethods
{
    public static void SetAlpha(this SpriteRenderer spriteRenderer, float alpha)
    {
        U.SetAlpha(spriteRenderer, alpha);
    }

    public static Color WithAlpha(this Color color, float alpha)
    {
        return U.WithAlpha(color, alpha);
    }

    public static Vector3 WithX(this Vector3 vector, float x)
    {
        return new Vector3(x, vector.y, vector.z);
    }

    public static Vector3 WithY(this Vector3 vector, float y)
    {
        return new Vector3(vector.x, y, vector.z);
    }

    /// <summary>
    /// Turns a 0..1 volume into mixer decibels: 1 gives 0 dB, 0.5 about -6 dB, and 0 the mixer's
    /// floor of -80 dB.
    /// </summary>
    public static float NormalizedVolumeToDecibel(this float volume)
    {
        return Mathf.Max(-80f, 20f * Mathf.Log10(volume));
    }

    /// <summary>
    /// Maps value from the range from1..to1 onto from2..to2, without clamping; e.g. 0.75 from 0..1
    /// onto -1.6..1.6 gives 0.8.
    /// </summary>
    public static float Remap(this float value, float from1, float to1, float from2, float to2)
    {
        return (value - from1) / (to1 - from1) * (to2 - from2) + from2;
    }

    /// <summary>
    /// Like List.Find, but tells a missing item apart from a default one; result is default when
    /// nothing matches.
    /// </summary>
    public static bool TryFind<T>(this List<T> list, Predicate<T> match, out T result)
    {
        int index = list.FindIndex(match);
        result = index >= 0 ? list[index] : default(T);
        return index >= 0;
    }
}
