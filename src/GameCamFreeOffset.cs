using UnityEngine;

/// <summary>
/// Game camera offset that moves freely within boundaries: once they are set, its position is kept
/// inside the box between them.
/// </summary>
public class GameCamFreeOffset : MonoBehaviour
{
	private Vector3 min;
	private Vector3 max;
	private bool bounded;

	public void SetBoundaries(Vector3 min, Vector3 max)
	{
		this.min = min;
		this.max = max;
		bounded = true;
	}

	private void LateUpdate()
	{
		if(!bounded)
		{
			return;
		}
		Vector3 p = transform.position;
		transform.position = new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));
	}
}
