using UnityEngine;

/// <summary>
/// Slides the character a distance along a direction over a duration.
/// </summary>
public class A_Slide : AnimatedAction
{
	public void Act(Vector3 direction, float distance, float duration)
	{
		throw new System.NotImplementedException();
	}
}
