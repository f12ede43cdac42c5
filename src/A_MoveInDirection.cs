using UnityEngine;

/// <summary>
/// Moves the character along a direction at its move speed.
/// </summary>
public class A_MoveInDirection : AnimatedAction
{
	[SerializeField]
	private float moveSpeed;

	public void SetMoveSpeed(float speed)
	{
		moveSpeed = speed;
	}

	public void Move(Vector3 direction)
	{
		throw new System.NotImplementedException();
	}
}
