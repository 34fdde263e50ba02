/*
 * Holds four float components, h, s, l and a, and converts to and from Unity's Color through
 * UtilsColor, so either type can be passed wherever the other is expected.
 */
using System;
using UnityEngine;

/// <summary>
///     StackColor structure and conversions from/to Unity Color
/// </summary>
[Serializable]
public struct StackColor
{
    public float h, s, l, a;

    /// <summary>
    /// The alpha component defaults to 1 when omitted.
    /// </summary>
    public StackColor(float h, float s, float l, float a = 1f)
    {
        this.h = h;
        this.s = s;
        this.l = l;
        this.a = a;
    }

    /// <summary>
    /// Converts through UtilsColor.FromColor and copies its four components.
    /// </summary>
    public StackColor(Color c)
    {
        var merp = UtilsColor.FromColor(c);
        this.h = merp.h;
        this.s = merp.s;
        this.l = merp.l;
        this.a = merp.a;
    }

    public static implicit operator StackColor(Color src)
    {
        return UtilsColor.FromColor(src);
    }

    public static implicit operator Color(StackColor src)
    {
        return UtilsColor.ToColor(src);
    }
}
