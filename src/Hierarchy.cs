using UnityEngine;

/// <summary>
/// Lookups up the transform hierarchy and by tag, and destroying that also works outside play mode.
/// </summary>
public static class Hierarchy
{
	/// <summary>
	/// The first T on the transform itself or on one of its parents.
	/// </summary>
	public static T GetComponentInParents<T>(this Transform transform) where T : Component
	{
		for(Transform t = transform; t != null; t = t.parent)
		{
			T found = t.GetComponent<T>();
			if(found != null)
				return found;
		}
		return null;
	}

	/// <summary>
	/// The T on the object tagged with the type's name.
	/// </summary>
	public static T GetComponentWithTag<T>() where T : Component
	{
		return GetComponentWithTag<T>(typeof(T).Name);
	}

	public static T GetComponentWithTag<T>(string tag) where T : Component
	{
		GameObject go = GameObject.FindWithTag(tag);
		return go != null ? go.GetComponent<T>() : null;
	}

	public static void SafeDestroy(Object obj)
	{
		if(Application.isPlaying)
			Object.Destroy(obj);
		else
			Object.DestroyImmediate(obj);
	}

	public static bool HasParent(this Component component, Transform transform)
	{
		return transform.parent != null;
	}
}
