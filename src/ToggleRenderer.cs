/*
 * EnableRenderer and DisableRenderer switch the assigned renderer's enabled flag on or off.
 */
using UnityEngine;

public class ToggleRenderer : MonoBehaviour
{
	[SerializeField]
	public Renderer _renderer;

	void EnableRenderer()
	{
		_renderer.enabled = true;
	}
	
	void DisableRenderer()
	{
		_renderer.enabled = false;
	}
}
