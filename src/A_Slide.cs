using System.Collections;
using UnityEngine;

/// <summary>
/// Slides the character a distance along a direction over a duration, through its NavigationEntity; a new slide
/// replaces the one under way.
/// </summary>
public class A_Slide : AnimatedAction
{
	public void Act(Vector3 direction, float distance, float duration)
	{
		StopAllCoroutines();
		StartCoroutine(Slide(direction.normalized, distance, distance / duration));
	}

	private IEnumerator Slide(Vector3 direction, float distance, float speed)
	{
		float moved = 0f;
		while (moved < distance)
		{
			float step = Mathf.Min(speed * Time.deltaTime, distance - moved);
			navigationEntity.Move(direction * step);
			moved += step;
			yield return null;
		}
	}
}
