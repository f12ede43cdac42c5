/*
 * Exposes the navigation entity's isActive flag as enableFlocking so it can be switched on and
 * off.
 */
using UnityEngine;

public class AI_A_Flocking : AnimatedAction {

	public NavigationEntity navigationEntity;

	public bool enableFlocking {
		get {
			return navigationEntity.isActive;
		}
		set {
			navigationEntity.isActive = value;
		}
	}
}
