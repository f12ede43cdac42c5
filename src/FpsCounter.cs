using UnityEngine;

/// <summary>
/// Shows the frames per second, measured in real time over each second.
/// </summary>
public class FpsCounter : MonoBehaviour
{
	private int frames;
	private float since;
	private float fps;

	private void Start()
	{
		since = Time.realtimeSinceStartup;
	}

	private void Update()
	{
		frames++;
		float elapsed = Time.realtimeSinceStartup - since;
		if(elapsed >= 1f)
		{
			fps = frames / elapsed;
			frames = 0;
			since = Time.realtimeSinceStartup;
		}
	}

	private void OnGUI()
	{
		GUI.Label(new Rect(5f, 5f, 100f, 20f), fps.ToString("0") + " FPS");
	}
}
