/*
 * Forwards each render of this tile, with the rendering camera, to the PlanarReflection and
 * WaterBase it finds; it also runs in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class WaterTile : MonoBehaviour
{
	public PlanarReflection reflection;
	public WaterBase waterBase;

	public void Start ()
	{
		AcquireComponents ();
	}

	/// <summary>
	/// Fields already set in the inspector are kept; otherwise the parent is searched if there is
	/// one, else this object.
	/// </summary>
	void AcquireComponents ()
	{
		if (!reflection)  {
			if (transform.parent) {
				reflection = transform.parent.GetComponent<PlanarReflection>();
			}else{
				reflection = transform.GetComponent<PlanarReflection>();
			}
		}	

		if (!waterBase)  {
			if (transform.parent) {
				waterBase = transform.parent.GetComponent<WaterBase>();
			}else{
				waterBase = transform.GetComponent<WaterBase>();
			}
		}	
	}

	public void OnWillRenderObject ()
	{
		if (reflection) {
			reflection.WaterTileBeingRendered(transform, Camera.current);
		}
		if (waterBase)  {
			waterBase.WaterTileBeingRendered (transform, Camera.current);
		}
	}
}
