/*
 * Keeps this combatant's list of attack targets and registers it as an attacker on each target.
 * Adding skips duplicates, and releasing unregisters the target and raises OnTargetReleased. Each
 * Update sets mainTarget to the first list entry, and all targets are released when this character
 * dies.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class TargetInfo : MonoBehaviour
{
	private Combatant _combatant;
	
	private Combatant combatant
	{
		get
		{
			return _combatant = _combatant ?? transform.GetComponentInParents<Combatant>();
		}
	}
	
	private CharacterEvents _characterEvents;
	
	private CharacterEvents characterEvents
	{
		get
		{
			return _characterEvents = _characterEvents ?? transform.GetComponentInParents<CharacterEvents>();
		}
	}
	
	public Combatant mainTarget;
	private List<Combatant> attackTargets = new List<Combatant>();
	/// <summary>
	/// The empty defaults let the callbacks be invoked without null checks.
	/// </summary>
	public Action<Combatant> OnTargetAdded = (c) => { };
	public Action<Combatant> OnTargetReleased = (c) => { };

	private void Start()
	{
		characterEvents.deathEvent += OnDeath;
	}

	private void OnDeath(DamageInfo damageInfo)
	{
		ReleaseAllTargets();
	}
	
	public bool ContainsTarget(Combatant target)
	{
		return attackTargets.Contains(target);
	}

	public void MakeOnlyTarget(Combatant target)
	{
		if (target == null)
		{
			if (mainTarget != null)
			{
				ReleaseAllTargets();
			}
			return;
		}
		
		// mainTarget reflects the list as of the last Update, so this test uses that value.
		if (mainTarget == target && attackTargets.Count == 1) { return; } // target is already the only target
		ReleaseAllTargets();
		AddToTargets(target);
	}
	
	public void AddToTargets(Combatant target)
	{
		if (!attackTargets.Contains(target))
		{
			attackTargets.Add(target);
			target.RegisterAsAttacker(this.combatant);
			OnTargetAdded(target);
		}
	}

	public void ReleaseTarget(Combatant target)
	{
		HandleTargetRelease(target);
		attackTargets.Remove(target);
	}

	public void ReleaseAllTargets()
	{
		// Targets are handled inside the loop and the list is cleared afterwards, because removing
		// items during a foreach would throw.
		foreach (Combatant target in attackTargets)
		{
			HandleTargetRelease(target);
		}
		
		attackTargets.Clear();
	}
	
	private void HandleTargetRelease(Combatant target)
	{
		// Null entries are skipped here but are still removed by the caller's list operation.
		if (target == null) { return; }
		target.UnregisterAsAttacker(this.combatant);
		OnTargetReleased(target);
	}
	
	private void Update()
	{
		mainTarget = attackTargets.Count == 0 ? null : attackTargets[0];
		
		// A dead main target is released: unregistered, reported and dropped.
		if (mainTarget != null && mainTarget.gameStatus == CharacterGameStatus.dead)
		{
			ReleaseTarget(mainTarget);
			mainTarget = null;
		}
	}
}
