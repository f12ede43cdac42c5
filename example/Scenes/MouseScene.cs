// Scene "mouse": MouseManagement with the left button and Space as Select, and the right button as Action (job 17).
using System.Collections.Generic;
using UnityEngine;
using B = Build;

public static class MouseScene
{
	public static void Build()
	{
		GameObject go = B.Object("Mouse");
		MouseManagement mouse = go.AddComponent<MouseManagement>();
		// Select gets two keys, the left mouse button and Space, so either one raises the same
		// Select input in the events logged below.
		MouseManagement.KeyInputMapper select = new MouseManagement.KeyInputMapper();
		select.keyInput = KeyInput.Select;
		select.keys = new KeyCode[] { KeyCode.Mouse0, KeyCode.Space };
		MouseManagement.KeyInputMapper action = new MouseManagement.KeyInputMapper();
		action.keyInput = KeyInput.Action;
		action.keys = new KeyCode[] { KeyCode.Mouse1 };
		// The list replaces the component's actionKeys as a whole, so only Select and Action are
		// mapped.
		mouse.actionKeys = new List<MouseManagement.KeyInputMapper> { select, action };
		mouse.mouseDownEvent.Subscribe(k => Debug.Log("mouse down " + k));
		mouse.mouseUpEvent.Subscribe(k => Debug.Log("mouse up " + k));
		mouse.mouseClickEvent.Subscribe(k => Debug.Log("click " + k));
		mouse.doubleClickEvent.Subscribe(k => Debug.Log("double click " + k));
		// Drag events pass a second value besides the key input, logged after "at".
		mouse.startDragEvent.Subscribe((k, p) => Debug.Log("start drag " + k + " at " + p));
		mouse.stopDragEvent.Subscribe((k, p) => Debug.Log("stop drag " + k + " at " + p));
	}
}
