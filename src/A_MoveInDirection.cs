using UnityEngine;

/// <summary>
/// Moves the character along a direction at its move speed, through its NavigationEntity.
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
		navigationEntity.Move(direction.normalized * moveSpeed * Time.deltaTime);
	}
}
