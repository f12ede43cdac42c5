/*
 * Shows or hides the cursor from requests sent through GameEvents: each requester adds itself with
 * HIDE and removes itself with UNHIDE, and Update applies the result.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MouseHider : MonoBehaviour
{
	private List<object> requests = new List<object>();

	public bool mouseVisible
	{
		get
		{
			// The cursor shows when no requester remains or whenever time scale is below 0.1.
			return Time.timeScale < 0.1f || requests.Count == 0;
		}
	}

	private void OnEnable()
	{
		GameEvents.Subscribe< MouseVisibilityRequest >(ReceiveRequest);
	}

	private void OnDisable()
	{
		GameEvents.Unsubscribe< MouseVisibilityRequest >(ReceiveRequest);
	}

	private void ReceiveRequest(MouseVisibilityRequest evt)
	{
		// The Contains check keeps one entry per requester, so a single UNHIDE undoes repeated
		// HIDEs.
		if( evt.type == MouseVisibilityRequest.Type.HIDE && !requests.Contains(evt.requester))
		{
			requests.Add(evt.requester);
		}
		else if( evt.type == MouseVisibilityRequest.Type.UNHIDE )
		{
			requests.Remove( evt.requester );
		}
	}

	private void Update()
	{
		if( Screen.showCursor != mouseVisible )
		{
			Screen.showCursor = mouseVisible;
		}
	}
}
