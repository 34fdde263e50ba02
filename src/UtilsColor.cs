using System;
using UnityEngine;

/// <summary>
/// Colours of the stacking rounds, picked in HSL so hue, saturation and lightness can be chosen
/// apart. StackColor holds h, s, l and a, each from 0 to 1.
/// </summary>
public static class UtilsColor {
	static System.Random rnd = new System.Random();

	static float range(float min, float max){
		return min + (float)rnd.NextDouble() * (max - min);
	}

	/// <summary>
	/// Any hue, fairly saturated and light: the slabs of the tower.
	/// </summary>
	public static Color GetRandomColor(){
		return ToColor(new StackColor(range(0f, 1f), range(0.45f, 0.75f), range(0.55f, 0.7f)));
	}

	/// <summary>
	/// Any hue, dark: the floor markers and the background.
	/// </summary>
	public static Color GetRandomDarkColor(){
		return ToColor(new StackColor(range(0f, 1f), range(0.35f, 0.6f), range(0.2f, 0.35f)));
	}

	public static StackColor FromColor(Color color){
		float max = Math.Max(color.r, Math.Max(color.g, color.b));
		float min = Math.Min(color.r, Math.Min(color.g, color.b));
		float l = (max + min) / 2f;
		float h = 0f;
		float s = 0f;
		float d = max - min;
		if (d > 0f) {
			// Grey has no hue and no saturation; otherwise the hue comes from the largest channel.
			s = l > 0.5f ? d / (2f - max - min) : d / (max + min);
			if (max == color.r) {
				h = (color.g - color.b) / d + (color.g < color.b ? 6f : 0f);
			} else if (max == color.g) {
				h = (color.b - color.r) / d + 2f;
			} else {
				h = (color.r - color.g) / d + 4f;
			}
			h /= 6f;
		}
		return new StackColor(h, s, l, color.a);
	}

	public static Color ToColor(StackColor hsl){
		if (hsl.s <= 0f) {
			return new Color(hsl.l, hsl.l, hsl.l, hsl.a);
		}
		float q = hsl.l < 0.5f ? hsl.l * (1f + hsl.s) : hsl.l + hsl.s - hsl.l * hsl.s;
		float p = 2f * hsl.l - q;
		return new Color(hueToChannel(p, q, hsl.h + 1f / 3f), hueToChannel(p, q, hsl.h), hueToChannel(p, q, hsl.h - 1f / 3f), hsl.a);
	}

	static float hueToChannel(float p, float q, float t){
		if (t < 0f) {
			t += 1f;
		}
		if (t > 1f) {
			t -= 1f;
		}
		if (t < 1f / 6f) {
			return p + (q - p) * 6f * t;
		}
		if (t < 1f / 2f) {
			return q;
		}
		if (t < 2f / 3f) {
			return p + (q - p) * (2f / 3f - t) * 6f;
		}
		return p;
	}
}
