// Stand-in for Unity's standard-asset PlanarReflection: no reflection is rendered; it keeps the last camera rendering a water tile.
using UnityEngine;

public class PlanarReflection : MonoBehaviour
{
	public Camera reflectedCamera { get; private set; }

	public void WaterTileBeingRendered(Transform tile, Camera currentCam)
	{
		reflectedCamera = currentCam;
	}
}
