using UnityEngine;

/// <summary>
/// Carries the ragdoll Ragdoll.CreateAlignedRagdoll made back to its caller.
/// </summary>
public class RagdollReturner
{
	public GameObject ragdoll;
}
