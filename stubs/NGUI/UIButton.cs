// Stand-in for NGUI's UIButton: a tap on its enabled collider presses and releases it, runs onClick and sends OnClick to its object.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	public event Action<bool> onPressed = delegate { };

	/// <summary>
	/// A finger tapping the button, as the host asks; ignored while the button cannot be hit.
	/// </summary>
	public void Tap()
	{
		if(!enabled || !gameObject.activeInHierarchy || collider == null || !collider.enabled)
			return;
		onPressed(true);
		onPressed(false);
		EventDelegate.Execute(onClick);
		gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}
}
