/*
 * Clears forceOnMesh on the NavigationEntity under a collider entering this trigger and sets it
 * again when that collider leaves; colliders without one are ignored.
 */
using UnityEngine;

public class ToggleForceOnMesh : MonoBehaviour
{
	void OnTriggerEnter( Collider other )
	{
		var entity = other.gameObject.GetComponentInChildren<NavigationEntity>();
		if( !entity )
		{
			return;
		}
		
		entity.forceOnMesh = false;
	}
	
	void OnTriggerExit( Collider other )
	{
		var entity = other.gameObject.GetComponentInChildren<NavigationEntity>();
		if( !entity )
		{
			return;
		}
		
		entity.forceOnMesh = true;
	}
}
