using UnityEngine;

/// <summary>
/// A screen whose GUI object is shown only while the screen is active.
/// </summary>
public class GUIInterfaceScreen : InterfaceScreen
{
	[SerializeField]
	private GameObject gui;

	protected override void Activate()
	{
		gui.SetActive(true);
		base.Activate();
	}

	protected override void Deactivate()
	{
		gui.SetActive(false);
		base.Deactivate();
	}
}
