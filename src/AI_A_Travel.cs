using UnityEngine;

/// <summary>
/// Moves an AI character along its path to a navigation entity or a point, or straight along a direction.
/// </summary>
public class AI_A_Travel : AnimatedAction
{
	public Vector3 moveDirection
	{
		get { throw new System.NotImplementedException(); }
	}

	public void MoveTo(INavigationEntity target)
	{
		throw new System.NotImplementedException();
	}

	public void MoveTo(Vector3 position)
	{
		throw new System.NotImplementedException();
	}

	public void MoveInDirection(Vector3 direction)
	{
		throw new System.NotImplementedException();
	}
}
