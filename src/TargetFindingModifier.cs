/*
 * Base for components that receive a scored candidate and return it with its interest adjusted.
 */
using UnityEngine;

public abstract class TargetFindingModifier : MonoBehaviour {

	public abstract TargetCombatantDistance Modify (TargetCombatantDistance targetCombatDistance);
	
}
