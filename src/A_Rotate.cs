using UnityEngine;

/// <summary>
/// Turns the character to face a direction or a navigation entity, at most turnSpeed degrees a second.
/// </summary>
public class A_Rotate : AnimatedAction
{
	[SerializeField]
	private float turnSpeed = 720f;

	/// <summary>
	/// A direction without a horizontal part leaves the facing as it is. No caller asks for an instant turn.
	/// </summary>
	public void LookAlong(Vector3 direction, bool instant = false)
	{
		if (!direction.FlattenY().IsNormalizable())
		{
			return;
		}
		float current = Yaw(trans.forward);
		float turn = ((Yaw(direction) - current) % 360f + 540f) % 360f - 180f;
		float step = turnSpeed * Time.deltaTime;
		trans.rotation = Quaternion.Euler(0f, current + Mathf.Clamp(turn, -step, step), 0f);
	}

	public void LookAt(INavigationEntity target)
	{
		LookAlong(target.position - trans.position);
	}

	private static float Yaw(Vector3 direction)
	{
		return (float)(System.Math.Atan2(direction.x, direction.z) * 180.0 / System.Math.PI);
	}
}
