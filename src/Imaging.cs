using UnityEngine;

/// <summary>
/// A plain texture to tint through GUI.color, and random colours.
/// </summary>
public static class Imaging
{
	private static Texture2D _blankTexture;

	public static Texture2D blankTexture
	{
		get { return _blankTexture = _blankTexture ?? new Texture2D(); }
	}

	public static Color randomOpaqueColor
	{
		get { return new Color(Random.value, Random.value, Random.value, 1f); }
	}
}
