using UnityEngine;

/// <summary>
/// Which set of HUD controls the player uses.
/// </summary>
public class ControlSelector : MonoBehaviour
{
	public enum ControlType
	{
		MELEE,
		ARCHERY
	}

	public ControlType type;
}
