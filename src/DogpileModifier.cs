/*
 * Lowers interest in targets that already receive threat, dividing it by the total received threat
 * plus one.
 */
using UnityEngine;

public class DogpileModifier : TargetFindingModifier {
	
	Combatant _combatant;
	Combatant combatant {
		get {
			return _combatant ?? (_combatant = transform.GetComponentInParents<CharacterRoot>().GetComponentInChildren<Combatant>());
		}
	}

	public override TargetCombatantDistance Modify (TargetCombatantDistance targetCombatDistance) {
		Combatant target = targetCombatDistance.combatant;
		
		float totalThreat = target.TotalThreatReceived;
		
		// Subtract our own threat to make us prefer our current target.
		if (target.BeingAttackedBy(combatant)) {
			totalThreat -= combatant.ThreatLevel;
		}
		
		// For example, a target receiving 3 threat, 1 of it ours, has its interest divided by 3;
		// the added one also prevents division by zero.
		targetCombatDistance.interest /= totalThreat + 1f;
		return targetCombatDistance;
	}
	
}
