using UnityEngine;

/// <summary>
/// Finds a bone of the character by name.
/// </summary>
public class LimbLookup : MonoBehaviour
{
	/// <summary>
	/// The first transform of that name below this one, or null.
	/// </summary>
	public Transform GetLimb(string limbName)
	{
		return Find(transform, limbName);
	}

	private static Transform Find(Transform parent, string limbName)
	{
		foreach(Transform child in parent)
		{
			if(child.name == limbName)
				return child;
			Transform found = Find(child, limbName);
			if(found != null)
				return found;
		}
		return null;
	}
}
