// Stand-in for Unity's standard-asset WaterBase: no water shading; it keeps the last tile and camera being rendered.
using UnityEngine;

public class WaterBase : MonoBehaviour
{
	public Transform renderedTile { get; private set; }
	public Camera renderingCamera { get; private set; }

	public void WaterTileBeingRendered(Transform tile, Camera currentCam)
	{
		renderedTile = tile;
		renderingCamera = currentCam;
	}
}
