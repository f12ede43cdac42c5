/*
 * Keeps a table of attack permissions for each current target and answers whether this combatant
 * may attack or approach a given one. The added and released events of TargetInfo fill and empty
 * the table, and the character's death clears it. A target without an entry is allowed, and every
 * target is allowed when attackOnlyWithPermission is off.
 */
using UnityEngine;
using System.Collections.Generic;

public class AI_I_MeleeTargeting : AI_Info {
	public NavigationEntity navigationEntity;
	public CharacterEvents characterEvents;
	
	Combatant previousAttackTarget;
		
	Combatant _combatant;
	protected Combatant combatant {
		get {
			if (_combatant == null) {
				_combatant = transform.GetComponentInParents<Combatant>();
			}
			return _combatant;
		}
	}
	
	TargetInfo _targetInfo;
	protected TargetInfo targetInfo {
		get {
			// Found once on the combatant's children and cached; the ?? skips the lookup after the
			// first call.
			return _targetInfo ?? (_targetInfo = combatant.GetComponentInChildren<TargetInfo>());
		}
	}
	
	[SerializeField]
	private bool attackOnlyWithPermission = true;
	
	Dictionary<Combatant, EnemyAttackPermissions> allAttackPermissions = new Dictionary<Combatant, EnemyAttackPermissions>();

	public bool AllowedToAttack (Combatant target) {
		if (!attackOnlyWithPermission) return true;
		// ContainsKey also guards the dictionary indexer, which throws for a key that was never
		// added.
		if (allAttackPermissions.ContainsKey(target)) return allAttackPermissions[target].AllowedToAttack(combatant);
		return true;
	}
	public bool AllowedToApproach (Combatant target) {
		if (!attackOnlyWithPermission) return true;
		if (allAttackPermissions.ContainsKey(target)) return allAttackPermissions[target].AllowedToApproach(combatant);
		return true;
	}

	void Start () {
		characterEvents.deathEvent += OnDeath;
		targetInfo.OnTargetAdded += OnTargetAdded;
		targetInfo.OnTargetReleased += OnTargetReleased;
	}
	
	public void OnTargetAdded (Combatant target) {
		EnemyAttackPermissions permissions = target.GetComponentInChildren<EnemyAttackPermissions>();
		// A target reported twice keeps its first entry, and a target with no permissions
		// component gets none.
		if (permissions != null && !allAttackPermissions.ContainsKey(target)) {
			allAttackPermissions.Add(target, permissions);
		}
	}
	public void OnTargetReleased (Combatant target) {
		if (allAttackPermissions.ContainsKey(target)) {
			allAttackPermissions.Remove(target);
		}
	}
	
	
	void OnDeath (DamageInfo damageInfo) {
		allAttackPermissions.Clear();
	}

}
