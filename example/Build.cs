// Scene building for the host: objects and components with their serialized fields, as a scene file gives them.
using UnityEngine;

public static class Build
{
	public static GameObject Object(string name, Transform parent = null, Vector3 position = default(Vector3))
	{
		GameObject go = new GameObject(name);
		if(parent != null) go.transform.parent = parent;
		go.transform.position = position;
		return go;
	}

	/// <summary>Adds a component and sets its serialized fields from name, value pairs.</summary>
	public static T Add<T>(GameObject go, params object[] fields) where T : Component
	{
		T component = go.AddComponent<T>();
		Set(component, fields);
		return component;
	}

	public static void Set(object target, params object[] fields)
	{
		for(int i = 0; i < fields.Length; i += 2) Host.SetField(target, (string)fields[i], fields[i + 1]);
	}
}
