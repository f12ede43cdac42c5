// Scene building for the host: objects and components with their serialized fields, as a scene file gives them.
using System.Collections.Generic;
using System.Reflection;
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

	/// <summary>An object tagged with its name, as the game finds its managers by tag.</summary>
	public static GameObject Tagged(string name, Transform parent = null, Vector3 position = default(Vector3))
	{
		GameObject go = Object(name, parent, position);
		go.tag = name;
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

	/// <summary>Reads a private serialized field.</summary>
	public static object Get(object target, string name)
	{
		return target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
	}

	/// <summary>An NGUI button with its collider; a tap runs the callback, as its inspector's onClick would.</summary>
	public static UIButton Button(string name, Transform parent, EventDelegate.Callback onClick)
	{
		GameObject go = Object(name, parent);
		go.AddComponent<BoxCollider>();
		return Add<UIButton>(go, "onClick", new List<EventDelegate> { new EventDelegate(onClick) });
	}

	/// <summary>Adds a flow screen that logs "screen name" when entered.</summary>
	public static T Screen<T>(string name, Transform parent, params object[] fields) where T : InterfaceScreen
	{
		T screen = Add<T>(Object(name, parent), fields);
		screen.onActivated += s => Debug.Log("screen " + s.name);
		return screen;
	}
}
