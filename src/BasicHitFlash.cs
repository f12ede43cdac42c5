using System.Collections;
using UnityEngine;

/// <summary>
/// Makes a body glow briefly when hit: its renderers' materials take the glow colour for the duration.
/// </summary>
public class BasicHitFlash : MonoBehaviour
{
	[SerializeField]
	private Color glowColor = Color.white;

	[SerializeField]
	private float duration = 0.1f;

	public void Glow()
	{
		StartCoroutine(DoGlow());
	}

	private IEnumerator DoGlow()
	{
		Renderer[] renderers = GetComponentsInChildren<Renderer>();
		Color[] colors = new Color[renderers.Length];
		for (int i = 0; i < renderers.Length; i++)
		{
			colors[i] = renderers[i].sharedMaterial.color;
			renderers[i].sharedMaterial.color = glowColor;
		}
		yield return new WaitForSeconds(duration);
		for (int i = 0; i < renderers.Length; i++)
		{
			renderers[i].sharedMaterial.color = colors[i];
		}
	}
}
