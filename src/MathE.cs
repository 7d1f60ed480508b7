using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Static helpers: colour codes and palettes, easing curves and the score's colour.
/// </summary>
public static class MathE {

	public static Color32[] Skin_Color = { HexToColor("F1C27DFF"), HexToColor("C68642FF"), HexToColor("8D5524FF"), HexToColor("FFDBACFF") };
	public static Color32[] Hair_Color = { HexToColor("3B2A1AFF"), HexToColor("E6CE6AFF"), HexToColor("B55239FF"), HexToColor("1C1C1CFF") };
	public static Color32[] Shirt_Color = { HexToColor("E53935FF"), HexToColor("1E88E5FF"), HexToColor("43A047FF"), HexToColor("FDD835FF") };
	public static Color32[] Pant_Color = { HexToColor("37474FFF"), HexToColor("5D4037FF"), HexToColor("1A237EFF"), HexToColor("9E9E9EFF") };

	/// <summary>
	/// "RRGGBBAA" to a colour.
	/// </summary>
	public static Color32 HexToColor(string hex)
	{
		return new Color32(System.Convert.ToByte(hex.Substring(0, 2), 16), System.Convert.ToByte(hex.Substring(2, 2), 16),
		                   System.Convert.ToByte(hex.Substring(4, 2), 16), System.Convert.ToByte(hex.Substring(6, 2), 16));
	}

	public static string ColorToCode(Color32 color)
	{
		return color.r.ToString("X2") + color.g.ToString("X2") + color.b.ToString("X2") + color.a.ToString("X2");
	}

	/// <summary>
	/// A save with no code yet gives "", which reads as white.
	/// </summary>
	public static Color32 CodeToColor(string code)
	{
		if (code == string.Empty)
			return Color.white;
		return HexToColor(code);
	}

	/// <summary>
	/// Speed factor, low at both ends and 1 at t = 0.5; above 0 at t = 0 while k is below 2.
	/// </summary>
	public static float easeInOut(float t, float k)
	{
		return 1 - (k / 2) * (2 * t - 1) * (2 * t - 1);
	}

	/// <summary>
	/// Length factor over a step where x runs from 0 to 2: 1 at both ends, 1 + amount in the middle.
	/// </summary>
	public static float stretch(float x, float amount)
	{
		return 1 + amount * Mathf.Sin(Mathf.Clamp(x, 0, 2) * Mathf.PI / 2);
	}

	/// <summary>
	/// Colours the score's Text by tier; true for the medal tier.
	/// </summary>
	public static bool ScoreColor(float score, GameObject textObject)
	{
		Text text = textObject.GetComponent<Text>();
		if (score >= 1.5f)
			text.color = new Color32(255, 200, 0, 255);
		else if (score >= 1f)
			text.color = new Color32(60, 180, 60, 255);
		else if (score > 0)
			text.color = new Color32(255, 140, 0, 255);
		else
			text.color = new Color32(220, 30, 30, 255);
		return score >= 1.5f;
	}
}
