using UnityEngine;

/// <summary>
/// Switches full-screen mode, e.g. off before a sign-in page opens.
/// </summary>
public static class FullScreen
{
	public static void SetFullScreen(bool fullScreen)
	{
		Screen.fullScreen = fullScreen;
	}
}
