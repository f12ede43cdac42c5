/*
 * Base for a debug menu tab: DebugMenu shows TabName on its tab bar and calls DrawGUI inside its
 * panel while the tab is selected.
 */
using UnityEngine;

public abstract class DebugMenuComponent : MonoBehaviour
{
	public abstract void DrawGUI();
	public string TabName{ get; set; }
}
