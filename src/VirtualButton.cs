/*
 * Treats a screen rectangle as a touch button: each Update checks whether any touch lies inside it
 * and fires onButtonDown or onButtonUp when that state changes.
 */
using UnityEngine;
using System;

public class VirtualButton : MonoBehaviour
{
	public Action onButtonDown = delegate { };
	public Action onButtonUp = delegate { };
	
	public Rect screenRectangle;
	
	private bool isDown;
	
	public bool pressed
	{
		get
		{
			return isDown && enabled;
		}
	}
	
	private void Update()
	{
		CheckButton();
	}

	private void OnDisable()
	{
		// Disabling while held sends the up event so listeners are not left pressed.
		if( isDown )
		{
			onButtonUp();
		}
		isDown = false;
	}
	
	private void CheckButton()
	{
		bool down = false;
		
		foreach( Touch touch in Input.touches )
		{
			Vector2 pos = touch.position;
			// Touch y counts from the bottom of the screen, so it is flipped to match the
			// rectangle, whose y counts from the top.
			pos.y = Screen.height - pos.y;
			
			if( screenRectangle.Contains( pos ) )
			{
				down = true;
			}
		}
		
		if( down != isDown )
		{
			if( !down )
			{
				onButtonUp();
			}
			else if( down )
			{
				onButtonDown();
			}
		}
		
		isDown = down;
	}
	
	void Start () {
	
	}
}
