/*
 * Replaces the inherited material with one assigned in the Inspector, read and written directly.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/CustomMaterial")]
public class UICustomMaterial : UITexture {
	
	[SerializeField] Material _material;
	
	public override Material material{
		get {
			return _material;
		}
		set {
			_material = value;
		}
	}
}
