using UnityEngine;

/// <summary>
/// Game camera offset that moves freely within boundaries.
/// </summary>
public class GameCamFreeOffset : MonoBehaviour
{
	public void SetBoundaries(Vector3 min, Vector3 max)
	{
		throw new System.NotImplementedException();
	}
}
