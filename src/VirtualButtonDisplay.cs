/*
 * Draws a VirtualButton's rectangle with the normal or pressed texture in OnGUI, at alpha 1 when
 * pressed and 0.9 otherwise, and restores GUI.color afterwards.
 */
using UnityEngine;

public class VirtualButtonDisplay : MonoBehaviour
{
	public VirtualButton button;

	public Texture2D normalTexture;

	public Texture2D pressedTexture;
	
	public int fontSize = 12;

	public Color labelColor = Color.white;
	
	private GUIStyle _style;

	[SerializeField]
	private string localizationSheet;

	[SerializeField]
	private string localizationKey;

	private GUIStyle style
	{
		get
		{
			if( _style == null )
			{
				_style = new GUIStyle();
				// Integer division: widths under 800 give a font size of 0 and 1600 gives twice
				// fontSize; the style is built once, so later resolution changes are not picked
				// up.
				_style.fontSize = ( Screen.width / 800 ) * fontSize;
				_style.normal.textColor = Color.white;
				_style.alignment = TextAnchor.MiddleCenter;
			}
			
			return _style;
		}
	}
	
	protected void OnGUI()
	{
		// Nothing is drawn while the button component is disabled.
		if( !button.enabled )
		{
			return;
		}

		Color oldColor = GUI.color;
		Color newColor = oldColor;
		newColor.a = button.pressed ? 1f : 0.9f;
		GUI.color = newColor;
		
		Rect r = new Rect( button.screenRectangle );
		GUI.DrawTexture( r, button.pressed ? pressedTexture : normalTexture, ScaleMode.StretchToFill );

		Color actualTextColor = style.normal.textColor;
		
		style.normal.textColor = Color.black;
		style.normal.textColor = actualTextColor;
		r.x--;
		r.y--;

		GUI.color = oldColor;
	}
}
