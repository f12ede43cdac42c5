using UnityEngine;

/// <summary>
/// Keeps an AI character on the ground: a steady downward move that its character controller stops
/// at the ground.
/// </summary>
public class AI_A_Grounding : AnimatedAction
{
	[SerializeField]
	private float fallSpeed = 5f;

	private void Update()
	{
		navigationEntity.Move(Vector3.down * fallSpeed * Time.deltaTime);
	}
}
