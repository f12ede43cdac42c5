/*
 * A navigation entity that either follows another transform or sits at a point it was set to.
 * Update copies the followed transform's flattened position before the base update runs, and SetTo
 * stops any following.
 */
using UnityEngine;

public class AI_TravelTarget : NavigationEntity {
	Transform transformToFollow;
	
	Transform _trans;
	Transform trans {
		get {
			if (_trans == null) {
				_trans = transform;
			}
			return _trans;
		}
	}
	
	public void LockOn (Transform transformToFollow) {
		this.transformToFollow = transformToFollow;
	}
	
	public void LockOff () {
		transformToFollow = null;
	}
	
	public void SetTo (Vector3 position) {
		LockOff();
		SetPosition(position.FlattenY());
	}

	protected override void Update() {
		if (transformToFollow != null) {
			SetPosition(transformToFollow.position.FlattenY());
		}
		base.Update();
	}
	
	void SetPosition (Vector3 position) {
		trans.position = position;
	}
	
}
