/*
 * Keeps a trigger BoxCollider matching the inherited Bounds: the collider is added on first use,
 * resized by MarkAsChanged in play mode only, drawn as a green gizmo, and destroyed with the
 * component.
 */
using UnityEngine;

public class UICollider : UIElement {
	
	BoxCollider collider;
	
	BoxCollider Collider{
		get {
			if(collider == null){
				collider = gameObject.AddComponent<BoxCollider>();
				// Trigger, so it reports contacts without a physical collision response.
				collider.isTrigger = true;
			}
			
			return collider;
		}
	}
	
	void Awake(){
		MarkAsChanged();
	}
	
	public override void MarkAsChanged(){
		if(Application.isPlaying){
			Bounds bound = Bounds;
			Collider.center = bound.center;
			Collider.size = bound.size;
		}
	}
	
    void OnDrawGizmos(){
		Matrix4x4 defaultMat = Gizmos.matrix;
		Color defaultColor = Gizmos.color;
		
		Gizmos.matrix = transform.localToWorldMatrix;
		
		Gizmos.color = Color.green;
		
		Bounds bound = Bounds;
		Gizmos.DrawWireCube(bound.center, bound.size);
		
		Gizmos.color = defaultColor;
		Gizmos.matrix = defaultMat;
	}
	
	void OnDestroy(){
		if(collider != null){
			Destroy(collider);
		}
	}
}
