using UnityEngine;

public static class Colors
{
    /// <summary>
    /// The same colour with its alpha given from 0 to 255.
    /// </summary>
    public static Color Alpha(Color color, int alpha)
    {
        return new Color(color.r, color.g, color.b, alpha / 255f);
    }
}
