using UnityEngine;

/// <summary>
/// Fades a renderer out over a time: its material's alpha goes to zero, then the renderer hides.
/// </summary>
public class FadeOutObject : MonoBehaviour
{
	private Renderer target;
	private Timer timer;

	public static void DoFade(Renderer renderer, float time)
	{
		throw new System.NotImplementedException();
	}

	public static void DoFadeAlpha(Renderer renderer, float time)
	{
		FadeOutObject fade = renderer.gameObject.AddComponent<FadeOutObject>();
		fade.target = renderer;
		fade.timer = new Timer(time);
	}

	private void Update()
	{
		Color color = target.material.color;
		color.a = 1f - timer.progress;
		target.material.color = color;
		if(timer.expired)
		{
			target.enabled = false;
			Destroy(this);
		}
	}
}
