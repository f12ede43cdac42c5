/*
 * Picks one target for a living combatant from the opposing force and hands it to TargetInfo. Each
 * frame, Update builds a list of opponents paired with their distance to this navigation entity.
 * DetermineTarget acts at most once per targetCooldownTime seconds. It scores each active,
 * reachable opponent by closeness and passes the score through the modifiers in list order. The
 * highest scorer becomes the only target, and if no opponent qualifies all targets are released.
 */
using UnityEngine;
using System.Collections.Generic;

public class AI_I_WeightedTargetFinding : MonoBehaviour {
	
	[SerializeField]
	private Combatant combatant;
	
	TargetInfo _targetInfo;
	protected TargetInfo targetInfo {
		get {
			return _targetInfo ?? (_targetInfo = combatant.GetComponentInChildren<TargetInfo>());
		}
	}
	
	public NavigationEntity navigationEntity;
	public AI_I_Pathing pathing;
	
	[SerializeField]
	private List<TargetFindingModifier> modifiers = new List<TargetFindingModifier>();
	
	Timer cooldownTimer;
	[SerializeField]
	private float targetCooldownTime = 2f;
	
	CombatantRegistration _combatantRegistration;
	CombatantRegistration combatantRegistration {
		get {
			if (_combatantRegistration == null) {
				_combatantRegistration = Hierarchy.GetComponentWithTag<CombatantRegistration>();
			}
			return _combatantRegistration;
		}
	}

	// Offers the opposing force with their distances every frame while alive.
	void Update () {
		if (combatant.gameStatus == CharacterGameStatus.dead) {
			return;
		}
		DetermineTarget(combatantRegistration.GetOpposingForce(combatant.entity.faction).ConvertAll(
			opponent => new TargetCombatantDistance { combatant = opponent, distance = Vector3.Distance(opponent.position, navigationEntity.position) }));
	}

	public void DetermineTarget (List<TargetCombatantDistance> targets) {
		// Scoring waits for the cooldown. A null or empty list releases all targets without
		// restarting the timer.
		if (!cooldownTimer.expired) {
			return;
		}
		if (targets == null || targets.Count == 0) {
			
			targetInfo.ReleaseAllTargets();
			return;
		}
		
		cooldownTimer = new Timer(targetCooldownTime);
		
		float highestInterest = float.MinValue;
		Combatant currentTarget = null;
		
		float furthestDistance = 0f;
		foreach (TargetCombatantDistance tcd in targets) {
			if (tcd.distance > furthestDistance) furthestDistance = tcd.distance;
		}
		// Adding one keeps the divisor above every distance, so even the farthest candidate scores
		// above zero. For example, distances 4 and 9 give a divisor of 10 and interests of 0.6 and
		// 0.1.
		furthestDistance++;
		
		for (int i = targets.Count-1; i >= 0; i--) {
			var targetDist = targets[i];
			Combatant comb = targetDist.combatant;
			
			if (!IsPotentialTarget(comb)) {
				continue;
			}
			
			targetDist.interest = 1f - targetDist.distance / furthestDistance;
			
			for (int m = 0; m < modifiers.Count; m++) {
				targetDist = modifiers[m].Modify(targetDist);
			}
			
			if (targetDist.interest > highestInterest) {
				highestInterest = targetDist.interest;
				currentTarget = comb;
			}
		}
		
		if (currentTarget != null) {
			targetInfo.MakeOnlyTarget(currentTarget);
		}
		else {
			targetInfo.ReleaseAllTargets();
		}
	}
	
	private bool IsPotentialTarget (Combatant comb) {
		if (comb.gameStatus != CharacterGameStatus.active) {
			// Never go for dead combatants
			return false;
		}
		if (comb.navigationEntity == null) {
			return false;
		}
		return pathing.IsReachable(comb.navigationEntity.currentPolygon);
	}
}
