/*
 * Scales a candidate's interest by its AttractionLevel, so a level of 2 doubles it and 0 removes
 * it.
 */
using UnityEngine;

public class AttractionModifier : TargetFindingModifier {

	public override TargetCombatantDistance Modify (TargetCombatantDistance targetCombatDistance) {
		
		targetCombatDistance.interest *= targetCombatDistance.combatant.AttractionLevel;
		return targetCombatDistance;
	}

}
