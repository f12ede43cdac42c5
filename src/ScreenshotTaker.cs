using UnityEngine;

/// <summary>
/// Takes the screenshots asked for by ScreenshotRequestEvent, named after their type and frame.
/// </summary>
public class ScreenshotTaker : MonoBehaviour
{
	private void OnEnable()
	{
		GameEvents.Subscribe<ScreenshotRequestEvent>(OnRequest);
	}

	private void OnDisable()
	{
		GameEvents.Unsubscribe<ScreenshotRequestEvent>(OnRequest);
	}

	private void OnRequest(ScreenshotRequestEvent request)
	{
		Application.CaptureScreenshot(request.type + "_" + Time.frameCount + ".png");
	}
}
