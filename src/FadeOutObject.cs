using UnityEngine;

/// <summary>
/// Fades a renderer out over a time.
/// </summary>
public class FadeOutObject : MonoBehaviour
{
	public static void DoFade(Renderer renderer, float time)
	{
		throw new System.NotImplementedException();
	}

	public static void DoFadeAlpha(Renderer renderer, float time)
	{
		throw new System.NotImplementedException();
	}
}
