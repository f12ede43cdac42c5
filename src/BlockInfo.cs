/*
 * Listens to global attack and death events to keep a list of the combatants attacking this
 * character. An attack start aimed at it is noticed only with probability awarenessChance, and the
 * noticed attacker becomes CurrentAttacker. When an attacker stops or dies, it is removed; if it
 * was current, the most recently added remaining attacker takes over, or null if none remain.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/* Keeps track of who is attacking this combatant and identifies the current attacker */
public class BlockInfo : MonoBehaviour
{
	private List<Combatant> attackers = new List<Combatant>();
	
	private CharacterRoot _characterRoot;
	
	private CharacterRoot characterRoot
	{
		get
		{
			return _characterRoot = _characterRoot ?? transform.GetComponentInParents<CharacterRoot>();
		}
	}
	
	private Combatant _combatant;
	
	private Combatant combatant
	{
		get
		{
			return _combatant = _combatant ?? this.characterRoot.GetComponentInChildren<Combatant>();
		}
	}
	
	[SerializeField]
	private float awarenessChance = 0.5f;
	
// Unity Event Functions
	
	private void OnEnable()
	{
		GameEvents.Subscribe<AttackStartEvent>(OnAttackStart);
		GameEvents.Subscribe<AttackEndEvent>(OnAttackEnd);
		GameEvents.Subscribe<DeathEvent>(OnSomeoneDied);
	}
	
	private void OnDisable()
	{
		GameEvents.Unsubscribe<AttackStartEvent>(OnAttackStart);
		GameEvents.Unsubscribe<AttackEndEvent>(OnAttackEnd);
		GameEvents.Unsubscribe<DeathEvent>(OnSomeoneDied);
	}
	
// Getters
	
	public bool UnderAttack { get { return attackers.Count > 0; } }
	
	public Combatant CurrentAttacker { get; private set; }
	
// Events
	
	private void OnAttackStart(AttackStartEvent attackEvent)
	{
		if (attackEvent.attacker == combatant) { return; }
		
		// Rolled before the target check, for every attack event started by another combatant.
		if (UnityEngine.Random.value > awarenessChance) { return; }
		
		if (attackEvent.target == combatant)
		{
			// A duplicate is not added again, but a repeat attacker still becomes current.
			if (!attackers.Contains(attackEvent.attacker))
			{
				attackers.Add(attackEvent.attacker);
			}
			CurrentAttacker = attackEvent.attacker;
		}
	}
	
	private void OnAttackEnd(AttackEndEvent attackEvent)
	{
		if (attackEvent.attacker == combatant) { return; }
		
		if (attackers.Contains(attackEvent.attacker))
		{
			attackers.Remove(attackEvent.attacker);
			if (attackEvent.attacker == CurrentAttacker)
			{
				// Falls back to the last list entry, which is the latest attacker still present.
				CurrentAttacker = attackers.Count > 0 ? attackers[attackers.Count - 1] : null;
			}
		}
	}

	private void OnSomeoneDied(DeathEvent deathEvent)
	{
		Combatant victim = deathEvent.damageInfo.victim;
		
		if (victim == null) { return; }
		
		if (attackers.Contains(victim))
		{
			attackers.Remove(victim);
			if (victim == CurrentAttacker)
			{
				CurrentAttacker = attackers.Count > 0 ? attackers[attackers.Count - 1] : null;
			}
		}
	}
}
