/*
 * Builds color-tagged label text: a localized string in upper case, with each [H] marker swapped
 * for the highlight color tag. ColorToHex gives RRGGBB without alpha, e.g. 255,128,0 becomes
 * FF8000.
 */
using UnityEngine;

public static class MenuUtils
{
	public static string FormatText(string text, string colorHex, string highlightColorHex)
	{
		text = Localization.Get(text);
		return string.Format("[{0}]", colorHex) + text.ToUpper().Replace("[H]", "[" + highlightColorHex + "]");
	}

	public static string ColorToHex(Color32 color)
	{
		return color.r.ToString("X2") + color.g.ToString("X2") + color.b.ToString("X2");
	}
}
