using UnityEngine;

/// <summary>
/// The HUD's rage button; rageActive says rage is full.
/// </summary>
public class SendButtonEvent : MonoBehaviour
{
	public bool rageActive;
}
