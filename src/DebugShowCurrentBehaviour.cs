/*
 * Draws the current state of the assigned AI_StatePrioritizer as a text label that follows the
 * object on screen, for debugging.
 */
using UnityEngine;

public class DebugShowCurrentBehaviour : MonoBehaviour
{
    public AI_StatePrioritizer brain;

	void OnGUI()
	{
		var label = "Current: " + brain.currentState;
		var minWorld = transform.position + Vector3.up*1.8f;
		var minScreen = Camera.main.WorldToScreenPoint(minWorld);
		// GUI coordinates grow downward, so the screen y is subtracted from Screen.height before
		// the label is nudged up and left.
		GUI.Label(new Rect(minScreen.x - 30, Screen.height - minScreen.y - 50, 300, 60), label);
	}
}
