/*
 * Draws the joystick background and a smaller thumb texture in OnGUI while the joystick is
 * enabled, tinting each by scaling the current GUI alpha.
 */
using UnityEngine;

public class VirtualJoystickDisplay : MonoBehaviour
{
	public VirtualJoystick joystick;
	public Texture2D backgroundTexture;
	public Texture2D thumbTexture;
	public float backgroundAlpha = 0.35f;
	public float thumbAlpha = 0.75f;
	public float thumbSize = 0.25f;
	
	protected void OnGUI()
	{
		if( !joystick.enabled )
		{
			return;
		}
		
		Rect r = joystick.joystickRect;
		
		Rect thumbRect = r;
		// thumbSize is a fraction of the stick rect: 0.25 of a 200-pixel stick gives a 50-pixel
		// thumb centered on screenThumbPosition.
		thumbRect.width *= thumbSize;
		thumbRect.height *= thumbSize;
		thumbRect.center = joystick.screenThumbPosition;
		
		Color oldColor = GUI.color;
		GUI.color = new Color( oldColor.r, oldColor.g, oldColor.b, oldColor.a * backgroundAlpha );
		GUI.DrawTexture( r, backgroundTexture );
		
		GUI.color = new Color( oldColor.r, oldColor.g, oldColor.b, oldColor.a * thumbAlpha );
		GUI.DrawTexture( thumbRect, thumbTexture );
	}
}
