using UnityEngine;

public class MissionRenderSettings : MonoBehaviour
{
	[SerializeField]
	private GameObject skyboxCameraPrefab;

	[SerializeField]
	private Color fogColor = new Color32( 0x0E, 0x21, 0x2A, 0xFF );

	[SerializeField]
	private Color environmentColor = new Color32( 0xB9, 0xC9, 0xD2, 0xFF );

	private void Awake()
	{
		// Requires an object tagged CameraControl with a Camera in its children, or Awake throws.
		var defaultCamera = Hierarchy.GetComponentWithTag<Transform>( "CameraControl" ).GetComponentInChildren<Camera>();
		var skybox = (GameObject)Instantiate( skyboxCameraPrefab );
		// Parenting with zero local offset and rotation makes the skybox camera follow the main
		// camera exactly.
		skybox.transform.parent = defaultCamera.transform;
		skybox.transform.localPosition = Vector3.zero;
		skybox.transform.localRotation = Quaternion.identity;

		RenderSettings.fogColor = fogColor;
		Shader.SetGlobalColor( "_GroundFog", fogColor );
		Shader.SetGlobalColor( "_EnvironmentColor", environmentColor );

		// Outside the editor the values are set once here; the per-frame refresh runs only in the
		// editor.
		if( !Application.isEditor )
		{
			enabled = false;
		}
	}

	private void Update()
	{
		// Shouldn't need to do this every time if we knew when we could refresh, but
		// various systems end up setting this incorrectly.

		Shader.SetGlobalColor( "_GroundFog", fogColor );
		Shader.SetGlobalColor( "_EnvironmentColor", environmentColor );
	}
}
