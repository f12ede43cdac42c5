using System.Collections;
using UnityEngine;

/// <summary>
/// Shakes the camera system about its resting local position: a number of random offsets of the
/// given power over a duration.
/// </summary>
public class CameraShaker : MonoBehaviour
{
	private Vector3 rest;

	private void Start()
	{
		rest = transform.localPosition;
	}

	public void Shake(float power, int shakes, float duration)
	{
		StartCoroutine(DoShake(power, shakes, duration));
	}

	private IEnumerator DoShake(float power, int shakes, float duration)
	{
		for(int i = 0; i < shakes; i++)
		{
			transform.localPosition = rest + (Vector3)(Random.insideUnitCircle * power);
			yield return new WaitForSeconds(duration / shakes);
		}
		transform.localPosition = rest;
	}
}
