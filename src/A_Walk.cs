using UnityEngine;

/// <summary>
/// Moves the character along a direction with idle/walk/run animation.
/// </summary>
public class A_Walk : AnimatedAction
{
	public bool isBusy
	{
		get { throw new System.NotImplementedException(); }
	}

	public void Walk(Vector3 direction)
	{
		throw new System.NotImplementedException();
	}
}
