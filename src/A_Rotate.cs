using UnityEngine;

/// <summary>
/// Turns the character to face a direction or a navigation entity.
/// </summary>
public class A_Rotate : AnimatedAction
{
	public void LookAlong(Vector3 direction, bool instant = false)
	{
		throw new System.NotImplementedException();
	}

	public void LookAt(INavigationEntity target)
	{
		throw new System.NotImplementedException();
	}
}
