// Stand-in for NGUI's UIPanel: draw order of its widgets, and a switch hiding every panel (kept as state).
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public static bool hideUI;

	public int depth;
}
