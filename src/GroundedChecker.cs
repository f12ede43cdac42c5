using UnityEngine;

/// <summary>
/// Tells whether the ground of the given layers lies right below the character's feet.
/// </summary>
public class GroundedChecker : MonoBehaviour
{
	[SerializeField]
	private LayerMask groundLayers = -1;

	[SerializeField]
	private float checkHeight = 0.2f;

	protected RaycastHit groundHit;

	public bool isGrounded
	{
		get { return Physics.Raycast(transform.position + Vector3.up * checkHeight, Vector3.down, out groundHit, checkHeight * 2f, groundLayers); }
	}
}
