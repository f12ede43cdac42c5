/*
 * Each frame, also in edit mode, writes a directional light's forward vector to this renderer's
 * shared material as _WorldLight; it disables itself when the light is missing, not directional,
 * or later destroyed.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SetShaderLighting: MonoBehaviour
{
	public Light myLight;
	private Material m;
	private Transform t;
	
	void  Start ()
	{
		Shader.globalMaximumLOD = 5600;
		if( myLight == null )
		{
			enabled = false;
			return;
		}
		if( myLight.type != LightType.Directional )
		{
			Debug.Log( myLight.name + " is not a directional light!" );
			enabled = false;
			return;
		}
		m = renderer.sharedMaterial;
		t = myLight.transform;
	}
	
	void  Update ()
	{
		if( t )
		{
			m.SetVector( "_WorldLight", t.forward );
		}
		else
		{
			enabled = false;
		}
	}
}
