using UnityEngine;

/// <summary>
/// A lifeless ragdoll; forces go to its base body.
/// </summary>
public class InertRagdoll : MonoBehaviour
{
	public Rigidbody baseBody;
}
