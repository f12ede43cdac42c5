using System.Collections;
using UnityEngine;

/// <summary>
/// Makes ragdolls that take over a character's pose.
/// </summary>
public static class Ragdoll
{
	/// <summary>
	/// Makes the ragdoll prefab's instance in the character's pose (its bones matched by name); yield on the result,
	/// which gives the ragdoll a frame to wake, then read the ragdoll from the returner.
	/// </summary>
	public static Coroutine CreateAlignedRagdoll(GameObject character, GameObject ragdollPrefab, RagdollReturner returner)
	{
		Transform pose = character.transform;
		returner.ragdoll = (GameObject)Object.Instantiate(ragdollPrefab, pose.position, pose.rotation);
		Align(pose, returner.ragdoll.transform);
		return returner.ragdoll.GetComponentInChildren<InertRagdoll>().StartCoroutine(Wake());
	}

	private static void Align(Transform pose, Transform ragdoll)
	{
		foreach (Transform bone in ragdoll)
		{
			Transform match = pose.FindChild(bone.name);
			if (match != null)
			{
				bone.localPosition = match.localPosition;
				bone.localRotation = match.localRotation;
				Align(match, bone);
			}
		}
	}

	private static IEnumerator Wake()
	{
		yield return null;
	}
}
