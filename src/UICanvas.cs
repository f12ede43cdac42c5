/*
 * Fits a UI laid out in a width-by-height design space to the screen by rescaling its own
 * transform each frame, and converts screen pixels to canvas positions and back using the same two
 * scale factors.
 */
using UnityEngine;

[@AddComponentMenu("NGUI/UI/Canvas")]
[@ExecuteInEditMode]
public class UICanvas : MonoBehaviour  {
    
	public enum Mode{
		ScaleKeepingAspect,
		KeepPixelSize
	}
	
	[SerializeField]
    Mode mode;
	Transform _trans;

	[SerializeField]
	int width = 720;
	[SerializeField]
	int height = 480;
	
	public float designAspect{
		get {
			return (float)width/(float)height;
		}
	}
	public float currentAspect{
		get {
			return screenSize.x / screenSize.y;
		}
	}
	
	/// <summary>
	/// Outside play mode this returns the design size, so currentAspect equals designAspect and
	/// ScaleKeepingAspect takes the width branch.
	/// </summary>
	public Vector2 screenSize{
		get {
			if(Application.isPlaying){
				return new Vector2 (Screen.width, Screen.height);
			} else {
				return new Vector2(width, height);
			}
		}
	}
	
	public float pixelSizeAdjustment {
		get{
			return CalcScale();
		}
	}
	
	public Transform trans {
		get {
			if(_trans == null){
				_trans = this.transform;
			}
			return _trans;
		}
	}
	
	public float CalcScale(){
		switch(mode){
		case Mode.ScaleKeepingAspect:
			// Example: design 720x480 (1.5) on a 1920x1080 screen (1.78) is wider, so the scale is
			// 480/1080, about 0.44 design units per pixel; on 1024x768 it is 720/1024.
			if(designAspect < currentAspect){
				// 基本縦で画面サイズ調整
				return height / screenSize.y;
			} else {
				return width / screenSize.x;
			}
		case Mode.KeepPixelSize:
			return 1;
		}
		
		return 1;
	}
	
	public float CalcTransScale(){
		switch(mode){
		case Mode.ScaleKeepingAspect:
			if(designAspect < currentAspect){
				// 基本縦で画面サイズ調整
				return 2f / height;
			} else {
				return (2f / width) * currentAspect;
			}
		case Mode.KeepPixelSize:
			return 2.0f / Screen.height;
		}
		
		return 2.0f / Screen.height;
	}
	
	public Vector2 CalculatePosition(Vector2 screenPos){
		return new Vector3(-(Screen.width / 2f - screenPos.x), -(Screen.height / 2f - screenPos.y), 0) * CalcTransScale() * CalcScale();
	}
	
	public Vector2 GetScreenPos(Transform trans){
		return GetScreenPos(trans.position);
	}
	
	public Vector2 GetScreenPos(Vector3 pos){
		// Undoes CalcScale to get pixels from the screen center, then shifts them to the
		// bottom-left pixel origin.
		var p = trans.InverseTransformPoint(pos);
		var p2 = new Vector2(p.x, p.y) / CalcScale();
		
		return new Vector2(Screen.width / 2f + p2.x, Screen.height / 2f + p2.y);
	}
	
	void Update(){
		float transScale = CalcTransScale();
		
		// Writes the scale only when it changed, comparing x alone since all three axes are always
		// set equal.
		if(transScale != trans.localScale.x){
			trans.localScale = new Vector3(transScale, transScale, transScale);
		}
	}
	
	void OnDrawGizmos(){
		Matrix4x4 defaultMat = Gizmos.matrix;
		
		Gizmos.matrix = trans.localToWorldMatrix;
		Gizmos.DrawWireCube(Vector3.zero, new Vector3(width, height, 1));
		
		Gizmos.matrix = defaultMat;
	}
}
