/*
 * Raises a character's damage, death and status events to its local subscribers. It also publishes
 * deaths to GameEvents, and publishes attack starts and ends, with the cached parent Combatant as
 * attacker.
 */
using System;
using UnityEngine;

/// <summary>
/// A character's own events. Deaths and attack starts and ends are also passed on to GameEvents.
/// </summary>
public class CharacterEvents : MonoBehaviour
{
	public event Action<DamageInfo> damageEvent;
	public event Action<DamageInfo> deathEvent;
	public event Action<CharacterGameStatus> statusChangeEvent;

	private Combatant _combatant;
	private Combatant combatant
	{
		get
		{
			// The lookup runs again on each use until a Combatant is found, then stays cached.
			if(_combatant == null)
			{
				_combatant = transform.GetComponentInParents<Combatant>();
			}
			return _combatant;
		}
	}

	public void OnReceivedDamage(DamageInfo damageInfo)
	{
		// The null check skips raising when nobody has subscribed.
		if(damageEvent != null)
			damageEvent(damageInfo);
	}

	public void OnDied(DamageInfo damageInfo)
	{
		if(deathEvent != null)
			deathEvent(damageInfo);
		// The death is published even when no local listener exists.
		GameEvents.Invoke(new DeathEvent(damageInfo));
	}

	public void OnStatusChanged(CharacterGameStatus newStatus)
	{
		if(statusChangeEvent != null)
			statusChangeEvent(newStatus);
	}

	public void OnAttackStarted(Combatant target)
	{
		GameEvents.Invoke(new AttackStartEvent(combatant, target));
	}

	public void OnAttackEnded(Combatant target)
	{
		// The target is dropped: AttackEndEvent carries only the attacker.
		GameEvents.Invoke(new AttackEndEvent(combatant));
	}
}
