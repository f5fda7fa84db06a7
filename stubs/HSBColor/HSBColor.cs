// Stand-in for the Unify wiki's HSBColor: a colour as hue, saturation, brightness and alpha (all 0..1), converted to and from RGB.
using UnityEngine;
using System;

/// <summary>
/// ChangeHSB converts to hue, saturation and brightness, changes them and converts back; a grey
/// input has saturation 0, which scaling keeps at 0, so any hue shift leaves it grey.
/// </summary>
public struct HSBColor
{
	private float h;
	private float s;
	private float b;
	private float a;

	private HSBColor(float h, float s, float b, float a)
	{
		this.h = h;
		this.s = s;
		this.b = b;
		this.a = a;
	}

	// Shifts the hue by hueShift (wrapping round) and scales saturation and brightness (kept within 0..1).
	public static Color ChangeHSB(Color color, float hueShift, float saturationScale, float brightnessScale)
	{
		HSBColor hsb = FromColor(color);
		hsb.h = (hsb.h + hueShift) % 1f;
		if (hsb.h < 0f)
		{
			hsb.h += 1f;
		}
		hsb.s = Mathf.Clamp01(hsb.s * saturationScale);
		hsb.b = Mathf.Clamp01(hsb.b * brightnessScale);
		return hsb.ToColor();
	}

	private static HSBColor FromColor(Color color)
	{
		float max = Math.Max(color.r, Math.Max(color.g, color.b));
		float min = Math.Min(color.r, Math.Min(color.g, color.b));
		float delta = max - min;
		HSBColor hsb = new HSBColor(0f, max > 0f ? delta / max : 0f, max, color.a);
		if (delta > 0f)
		{
			if (max == color.r)
			{
				hsb.h = (color.g - color.b) / delta;
			}
			else if (max == color.g)
			{
				hsb.h = 2f + (color.b - color.r) / delta;
			}
			else
			{
				hsb.h = 4f + (color.r - color.g) / delta;
			}
			hsb.h /= 6f;
			if (hsb.h < 0f)
			{
				hsb.h += 1f;
			}
		}
		return hsb;
	}

	private Color ToColor()
	{
		if (s <= 0f)
		{
			return new Color(b, b, b, a);
		}
		float sector = (h % 1f) * 6f;
		int i = (int)Math.Floor(sector);
		float f = sector - i;
		float p = b * (1f - s);
		float q = b * (1f - s * f);
		float t = b * (1f - s * (1f - f));
		switch (i)
		{
		case 0: return new Color(b, t, p, a);
		case 1: return new Color(q, b, p, a);
		case 2: return new Color(p, b, t, a);
		case 3: return new Color(p, q, b, a);
		case 4: return new Color(t, p, b, a);
		default: return new Color(b, p, q, a);
		}
	}
}
