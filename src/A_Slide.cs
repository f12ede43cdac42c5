using UnityEngine;

/// <summary>
/// Slides the character a distance along a direction over a duration, through its navigation
/// entity; a new slide replaces the one under way.
/// </summary>
public class A_Slide : AnimatedAction
{
	private Vector3 direction;
	private float speed;
	private float distanceLeft;

	public void Act(Vector3 direction, float distance, float duration)
	{
		this.direction = direction.normalized;
		speed = distance / duration;
		distanceLeft = distance;
	}

	private void Update()
	{
		if(distanceLeft <= 0f)
			return;
		float step = Mathf.Min(speed * Time.deltaTime, distanceLeft);
		distanceLeft -= step;
		navigationEntity.Move(direction * step);
	}
}
