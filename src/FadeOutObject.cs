using System.Collections;
using UnityEngine;

/// <summary>
/// Fades a renderer out over a time: its own copy of the material loses its alpha, then the renderer is off.
/// </summary>
public static class FadeOutObject
{
	public static void DoFade(Renderer renderer, float time)
	{
		PerSceneCoroutines.Run(Fade(renderer, time));
	}

	public static void DoFadeAlpha(Renderer renderer, float time)
	{
		PerSceneCoroutines.Run(Fade(renderer, time));
	}

	private static IEnumerator Fade(Renderer renderer, float time)
	{
		Material material = new Material(renderer.sharedMaterial);
		renderer.sharedMaterial = material;
		Color color = material.color;
		Timer timer = new Timer(time);
		while (timer && renderer != null)
		{
			color.a = 1f - timer.progress;
			material.color = color;
			yield return null;
		}
		if (renderer != null)
		{
			renderer.enabled = false;
		}
	}
}
