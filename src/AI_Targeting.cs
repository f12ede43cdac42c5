/*
 * Creates standalone navigation targets at given points and parents each to one shared "AI
 * Targets" object. That object is made on first use, and made again if it has been destroyed.
 */
using UnityEngine;

public static class AI_Targeting  {
	
	private static Transform _groupingTransform;
	public static Transform groupingTransform {
		get {
			if (_groupingTransform == null) {
				GameObject go = new GameObject("AI Targets");
				_groupingTransform = go.transform;
			}
			return _groupingTransform;
		}
	}
	
	
	public static INavigationEntity CreateTarget (Vector3 pos) {
		GameObject go = new GameObject("Navigation target");
		INavigationEntity navigationEntity = go.AddComponent<NavigationEntity>();
		navigationEntity.connectedGameObject.transform.parent = groupingTransform;
		navigationEntity.position = pos;
		return navigationEntity;
	}
	
}
