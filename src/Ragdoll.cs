using UnityEngine;

/// <summary>
/// Makes ragdolls that take over a character's pose.
/// </summary>
public static class Ragdoll
{
	/// <summary>
	/// Makes the ragdoll prefab's instance in the character's pose; yield on the result, then read
	/// the ragdoll from the returner.
	/// </summary>
	public static Coroutine CreateAlignedRagdoll(GameObject character, GameObject ragdollPrefab, RagdollReturner returner)
	{
		throw new System.NotImplementedException();
	}
}
