/*
 * A spot that one NavigationEntity at a time can occupy. A claim by another entity, or a free by a
 * non-occupant, only logs an error and leaves the occupant unchanged. CreateMeleeRangePosition
 * builds a new GameObject at a point, with its own NavigationEntity as navigator.
 */
using UnityEngine;

public class AI_MeleeRangePosition : MonoBehaviour {
	public NavigationEntity occupant;
	
	public NavigationEntity navigator;
	
	/// <summary>
	/// Determines whether this position is free.
	/// </summary>
	public bool available {
		get {
			return occupant == null;
		}
	}
	
	public void FreePosition (NavigationEntity claimant) {
		if (occupant == claimant) {
			occupant = null;
		}
		else {
			Debug.LogError("NavigationEntity '"+claimant+"' tries to liberate a Position that he does not occupy!", claimant.connectedGameObject);
		}
	}
	
	public void ClaimPosition (NavigationEntity claimant) {
		
		// A repeat claim by the current occupant is accepted and changes nothing.
		if (occupant != null && occupant != claimant) {
			Debug.LogError("NavigationEntity '"+claimant+"' tries to claim a Position that is already occupied by '"+occupant+"!", claimant.connectedGameObject);
		}
		else {
			occupant = claimant;
		}
	}
	
	public static AI_MeleeRangePosition CreateMeleeRangePosition (Vector3 position) {
		GameObject go = new GameObject("MeleeRangePosition");
		go.transform.position = position;
		AI_MeleeRangePosition mrp = go.AddComponent<AI_MeleeRangePosition>();
		mrp.navigator = go.AddComponent<NavigationEntity>();
		mrp.navigator.position = position;
		return mrp;
	}
}
