using UnityEngine;

/// <summary>
/// Moves the character along a direction: its velocity eases toward the direction times its speed, and
/// the move goes through the character's NavigationEntity. Busy while it still moves.
/// </summary>
public class A_Walk : AnimatedAction
{
	[SerializeField]
	private float speed = 4f;

	[SerializeField]
	private float acceleration = 12f;

	private Vector3 velocity = Vector3.zero;

	public bool isBusy
	{
		get { return velocity != Vector3.zero; }
	}

	public void Walk(Vector3 direction)
	{
		Vector3 change = direction * speed - velocity;
		float step = acceleration * Time.deltaTime;
		velocity += change.magnitude > step ? change.normalized * step : change;
		navigationEntity.Move(velocity * Time.deltaTime);
	}
}
