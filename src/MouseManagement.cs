/*
 * Turns key and mouse-button presses into down, up, click, double-click and drag events, each
 * tagged with the KeyInput action mapped to that key. Awake builds the key-to-action and per-key
 * handler maps from actionKeys; each frame CheckMouse starts a ManageKey coroutine for any mapped
 * key pressed while it is not already being monitored. ManageKey flags the key as monitored and
 * waits for DoManageKey, which follows mouse movement, release and a second press within clickTime
 * to decide which events fire.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MouseManagement : MonoBehaviour
{
	public KeyCode selectionModifier;
	public float clickTime = 0.15f;

	[Serializable]
	public class KeyInputMapper
	{
		public KeyInput keyInput;
		public KeyCode[] keys = new KeyCode[ 0 ];
	}

	public List<KeyInputMapper> actionKeys = new List<KeyInputMapper>();

	private Dictionary<KeyCode, KeyInput> keyToAction = new Dictionary<KeyCode, KeyInput>();

	public EventInfo<KeyInput> doubleClickEvent = new EventInfo<KeyInput>();
	public EventInfo<KeyInput> mouseDownEvent = new EventInfo<KeyInput>();
	public EventInfo<KeyInput> mouseUpEvent = new EventInfo<KeyInput>();
	public EventInfo<KeyInput> mouseClickEvent = new EventInfo<KeyInput>();
	public EventInfo<KeyInput, Vector3> startDragEvent = new EventInfo<KeyInput, Vector3>();
	public EventInfo<KeyInput, Vector3> stopDragEvent = new EventInfo<KeyInput, Vector3>();

	private Timer clickTimer;
	private Timer doubleClickTimer;

	/// <summary>
	/// Per-key state: monitoring blocks a second coroutine for the same key, and dragging marks
	/// that the press turned into a drag.
	/// </summary>
	internal class ClickHandler
	{
		public bool monitoring;
		public bool dragging;
		public Timer clickTimer;
	}

	private Dictionary<KeyCode, ClickHandler> keyHandlers = new Dictionary<KeyCode, ClickHandler>();

	private void Awake()
	{
		foreach( var group in actionKeys )
		{
			foreach( var key in group.keys )
			{
				// A key listed in more than one group keeps its first mapping; later ones are
				// logged and skipped.
				if( keyHandlers.ContainsKey( key ) )
				{
					Debug.LogError( "Key '" + key.ToString().ToUpper() + "' already assigned!" );
					continue;
				}

				keyHandlers[ key ] = new ClickHandler();
				keyToAction[ key ] = group.keyInput;
			}
		}
	}

	private void Update()
	{
		CheckMouse();
	}

	void CheckMouse()
	{
		foreach( var action in keyToAction )
		{
			var key = action.Key;

			// monitoring stays set until the whole sequence ends, so a second press inside the
			// click window is handled by the running coroutine rather than starting another.
			if( Input.GetKeyDown( key ) && !keyHandlers[ key ].monitoring )
			{
				StartCoroutine( "ManageKey", key );
			}
		}
	}

	private IEnumerator ManageKey( KeyCode keyCode )
	{
		var data = keyHandlers[ keyCode ];
		data.monitoring = true;
		data.clickTimer = new Timer( 0f );
		yield return StartCoroutine( "DoManageKey", keyCode );
		data.monitoring = false;
	}

	private IEnumerator DoManageKey( KeyCode keyCode )
	{
		var data = keyHandlers[ keyCode ];
		OnKeyDown( keyCode );

		// The timer is created at the press, before the release is seen, so the click window is
		// measured from the first press.
		data.clickTimer = new Timer( clickTime );

		Vector3 startPos = Input.mousePosition;
		while( Input.GetKey( keyCode ) && !data.dragging )
		{
			Vector3 mousePos = Input.mousePosition;

			float xDif = Mathf.Abs( startPos.x - mousePos.x );
			float yDif = Mathf.Abs( startPos.y - mousePos.y );
			// Movement over 5 pixels on either axis from the press position makes it a drag; 4
			// pixels right and 4 up still counts as a click.
			if( xDif > 5f || yDif > 5f )
			{
				data.dragging = true;
				OnStartDrag( keyCode, startPos );
				// After a drag the sequence waits for release, sends up, lets the rest of the
				// click window run with any press in it sending double-click, and then sends
				// stopDrag with the current mouse position; no click event follows a drag.
				yield return StartCoroutine( "WaitWhileKeyDragging", keyCode );
				data.dragging = false;
				OnKeyUp( keyCode );

				while( !data.clickTimer.expired )
				{
					if( Input.GetKeyDown( keyCode ) )
					{
						OnDoubleClick( keyCode );
					}
					yield return null;
				}

				OnStopDrag( keyCode, Input.mousePosition );
				yield break;
			}

			yield return null;
		}

		// Released without dragging: a press within the rest of the window ends the sequence as a
		// double-click; otherwise click fires when the window expires.
		OnKeyUp( keyCode );

		while( !data.clickTimer.expired )
		{
			if( Input.GetKeyDown( keyCode ) )
			{
				OnDoubleClick( keyCode );
				yield break;
			}

			yield return null;
		}

		OnKeyClick( keyCode );
	}

	IEnumerator WaitWhileKeyDragging( KeyCode keyCode )
	{
		while( Input.GetKey( keyCode ) )
		{
			yield return null;
		}
	}

	/// <summary>
	/// Each of these handlers looks up the key's action and invokes the matching event with it.
	/// </summary>
	void OnDoubleClick( KeyCode keyCode )
	{
		doubleClickEvent.Invoke( keyToAction[ keyCode ] );
	}

	void OnKeyDown( KeyCode keyCode )
	{
		mouseDownEvent.Invoke( keyToAction[ keyCode ] );
	}

	void OnKeyUp( KeyCode keyCode )
	{
	       mouseUpEvent.Invoke( keyToAction[ keyCode ] );
	}
	
	void OnKeyClick( KeyCode keyCode )
	{
		mouseClickEvent.Invoke( keyToAction[ keyCode ] );
	}
	
	void OnStartDrag( KeyCode keyCode, Vector3 mousePosition )
	{
		startDragEvent.Invoke( keyToAction[ keyCode ], mousePosition );
	}

	void OnStopDrag( KeyCode keyCode, Vector3 mousePosition )
	{
		stopDragEvent.Invoke( keyToAction[ keyCode ], mousePosition );
	}
}
