using UnityEngine;

/// <summary>
/// Makes a body glow briefly when hit.
/// </summary>
public class BasicHitFlash : MonoBehaviour
{
	public void Glow()
	{
		throw new System.NotImplementedException();
	}
}
