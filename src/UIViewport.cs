/*
 * Each frame, fits the attached camera's viewport to the screen area between two world markers
 * seen by a source camera, and scales its orthographic size with that area's height.
 */
using UnityEngine;

[AddComponentMenu("NGUI/UI/Viewport Camera")]
[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1.0f;
	
	private Camera mCam;
	
	private void Start ()
	{
		mCam = camera;
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	private void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			var tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			var br = sourceCamera.WorldToScreenPoint(bottomRight.position);
  		
			var rect = new Rect();
			// E.g. on 800x600, markers at screen (200,450) and (600,150) give x 0.25, y 0.25,
			// width 0.5, height 0.5.
			rect.x = tl.x/Screen.width;
			rect.y = br.y/Screen.height;
			rect.width = (br.x-tl.x)/Screen.width;
			rect.height = (tl.y-br.y)/Screen.height;

			var orthosize = fullSize * rect.height;
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != orthosize) mCam.orthographicSize = orthosize;
		}
	}
}
