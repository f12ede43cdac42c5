using System.Collections;
using UnityEngine;

/// <summary>
/// A cutscene in the flow: sends "Next" after Duration seconds, or at once when DebugSkip is set.
/// </summary>
public class GenericCutscene : InterfaceScreen
{
	public static bool DebugSkip;

	[SerializeField]
	private float duration;

	public float Duration
	{
		get { return duration; }
	}

	protected override void Activate()
	{
		base.Activate();
		StopCoroutine("Play");
		StartCoroutine("Play");
	}

	private IEnumerator Play()
	{
		Timer t = new Timer(duration);
		while(t && !DebugSkip)
		{
			yield return null;
		}
		DebugSkip = false;
		SendEvent("Next", true);
	}
}
