/*
 * Turns the touch on a fixed on-screen joystick area into a two-axis input vector. The input
 * property computes it at most once per frame through CalculateInput, which asks
 * GetCurrentInputPosition for the tracked or nearest touch inside the input bounds, scales its
 * offset by the move range, and applies the sensitivity curve and inversion. The chosen finger id
 * is kept across frames, so a finger that started on the stick keeps control even after leaving
 * the bounds.
 */
using System;
using UnityEngine;

public class VirtualJoystick : MonoBehaviour
{
	/// <summary>
	/// A square in the lower-left corner, one fifth of the screen width on a side and 40 pixels
	/// from the left and bottom; on a 1000x600 screen it sits at (40, 360) with a side of 200.
	/// </summary>
	public Rect joystickRect
	{
		get
		{
			float buttonPadding = 40;
			float buttonSize = Screen.width / 5f;
			float buttonHeight = buttonSize;

			return new Rect( buttonPadding, Screen.height - buttonHeight - buttonPadding, buttonSize,
			                 buttonHeight );
		}
	}
	
	public bool lockToSingleAxis;

	public AnimationCurve horizontalSensitivityCurve;
	public AnimationCurve verticalSensitivityCurve;

	public bool invertHorizontal;
	public bool invertVertical;

	public Vector2 screenCenterPosition
	{
		get
		{
			return joystickRect.center;
		}
	}

	/// <summary>
	/// Reverses the y flip and any inversion applied to input, then scales by the move range; the
	/// offset is taken after sensitivity, so it is the value being reported.
	/// </summary>
	public Vector2 screenThumbPosition
	{
		get
		{
			Vector2 standardizedPos = new Vector2( input.x, -input.y );
			if( invertHorizontal )
			{
				standardizedPos.x = -standardizedPos.x;
			}
			if( invertVertical )
			{
				standardizedPos.y = -standardizedPos.y;
			}
			return screenCenterPosition + screenMoveRange * standardizedPos;
		}
	}

	// Coordinates are from center of joystick in screenspace (without inversion)
	public float screenMoveRange
	{
		get
		{
			// 70% of the half-width: a 200-pixel stick gives 70 pixels of drag for full
			// deflection.
			return ( joystickRect.width / 2 ) * 0.7f;
		}
	}

	// Coordinates are from center of joystick in screenspace
	public float screenInputBounds
	{
		get
		{
			// The full half-width, 100 pixels for a 200-pixel stick, so a new touch must begin
			// within that circle.
			return ( joystickRect.width / 2 );
		}
	}

	private Vector2 _input;
	private int currentInputId = -1;
	/// <summary>
	/// int.MinValue never equals a frame count, so the first read always computes.
	/// </summary>
	private int lastFrame = int.MinValue;

	public Vector2 input
	{
		get
		{
			if( enabled )
			{
				// OPTIMIZATION: Store input for entire frame (eg. if 2 systems call it)
				if( Time.frameCount != lastFrame )
				{
					_input = CalculateInput();
					lastFrame = Time.frameCount;
				}

				// Locking is applied after caching, so the cached value keeps both axes.
				if( lockToSingleAxis )
				{
					return ClampInputVector(_input);
				}
				else
				{
					return _input;
				}
			}

			// A disabled joystick reports no input and does not update its tracked finger.
			return Vector2.zero;
		}
	}

	protected void Start()
	{

	}

	/// <summary>
	/// Keeps the larger axis and zeroes the other; ties keep y, so (0.5, 0.5) becomes (0, 0.5).
	/// </summary>
	private static Vector2 ClampInputVector(Vector2 input)
	{
		if( Mathf.Abs( input.x ) > Mathf.Abs( input.y ) )
		{
			input.y = 0;
		}
		else
		{
			input.x = 0;
		}

		return input;
	}

	protected Vector2 CalculateInput()
	{
		var inputPos = GetCurrentInputPosition( screenCenterPosition, IsWithinBounds );

		if( inputPos.HasValue )
		{
			// Drag to thumb pos
			var delta = ( inputPos.Value - screenCenterPosition ) / screenMoveRange;

			// Flip the sign
			delta.y = -delta.y;

			// Example with a range of 70: a touch 35 pixels right of and 70 below center gives
			// (0.5, 1), then (0.5, -1) after the flip, and about (0.447, -0.894) after clamping to
			// length 1.
			delta = Vector2.ClampMagnitude( delta, 1 );
			var inputDelta = delta;

			// Only the horizontal curve is sampled, at the overall magnitude, and it scales both
			// axes; curve values at or below 0.01 give zero input.
			float sensitivity = horizontalSensitivityCurve.Evaluate( delta.magnitude );
			if( sensitivity <= 0.01f )
			{
				sensitivity = 0f;
			}

			inputDelta *= sensitivity;

			if( invertHorizontal )
			{
				inputDelta.x = -inputDelta.x;
			}

			if( invertVertical )
			{
				inputDelta.y = -inputDelta.y;
			}

			return inputDelta;
		}

		return Vector2.zero;
	}
	
	protected bool IsWithinBounds(Vector2 pos)
	{
		return (pos - screenCenterPosition).sqrMagnitude <= (screenInputBounds * screenInputBounds);
	}

	protected Vector2? GetCurrentInputPosition( Vector2 relativeTo, Func<Vector2, bool> rangeCheck )
	{
		// currentDistSqr starts at float.MaxValue so the first in-range touch always wins.
		Vector2? currentPos = null;
		int currentId = -1;
		float currentDistSqr = float.MaxValue;

		Action< Vector2, int, float > MakeCurrent = delegate( Vector2 pos, int inputId, float distSqr )
			{
				currentPos = pos;
				currentId = inputId;
				currentDistSqr = distSqr;
			};

		Action< Vector2, int > CheckInput = ( Vector2 inputPos, int inputId ) =>
			{
				// Converts to top-origin GUI coordinates; the finger tracked last frame is taken
				// with distance 0, so no other touch can replace it, and otherwise the in-range
				// touch nearest relativeTo wins.
				Vector2 gui = new Vector2( inputPos.x, Screen.height - inputPos.y );
				if( inputId == currentInputId )
				{
					MakeCurrent( gui, inputId, 0 );
				}
				else if( rangeCheck( gui ) )
				{
					float thisDistSqr = (gui - relativeTo).sqrMagnitude;
					if( thisDistSqr < currentDistSqr )
					{
						MakeCurrent( gui, inputId, thisDistSqr );
					}
				}
			};

		foreach( var touch in Input.touches )
		{
			CheckInput( touch.position, touch.fingerId );
		}

		// Storing the winner's id keeps it tracked next frame; with no touch chosen it resets to
		// -1.
		currentInputId = currentPos.HasValue ? currentId : -1;

		return currentPos;
	}
}
