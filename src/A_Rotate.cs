using UnityEngine;

/// <summary>
/// Turns the character to face a direction or a navigation entity, at its turn speed.
/// </summary>
public class A_Rotate : AnimatedAction
{
	[SerializeField]
	private float turnSpeed = 540f;

	/// <summary>
	/// Only the flat part of the direction counts; a zero direction keeps the facing.
	/// </summary>
	public void LookAlong(Vector3 direction, bool instant = false)
	{
		direction = Math.FlattenY(direction);
		if (!direction.IsNormalizable())
		{
			return;
		}
		Quaternion rotation = Quaternion.LookRotation(direction);
		trans.rotation = instant ? rotation : Quaternion.RotateTowards(trans.rotation, rotation, turnSpeed * Time.deltaTime);
	}

	public void LookAt(INavigationEntity target)
	{
		LookAlong(target.position - trans.position);
	}
}
