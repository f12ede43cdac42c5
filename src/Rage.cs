using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's rage and the events about it.
/// </summary>
public class Rage : MonoBehaviour
{
	/// <summary>
	/// A requester allows or disallows rage.
	/// </summary>
	public class RageAllowEvent
	{
		public readonly object requester;
		public readonly bool allowed;

		public RageAllowEvent(object requester, bool allowed)
		{
			this.requester = requester;
			this.allowed = allowed;
		}
	}

	public class RageBecameAvailableEvent
	{
	}

	public class RageBecameUnavailableEvent
	{
	}

	/// <summary>
	/// The attacker's rage attack started on the target.
	/// </summary>
	public class RageActivatedEvent
	{
		public readonly Combatant target;
		public readonly RageAttackType attackType;
		public readonly DamageInfo damageInfo;
		public readonly Combatant attacker;
		public readonly Vector3 targetPosition;

		public RageActivatedEvent(Combatant target, RageAttackType attackType, DamageInfo damageInfo, Combatant attacker, Vector3 targetPosition)
		{
			this.target = target;
			this.attackType = attackType;
			this.damageInfo = damageInfo;
			this.attacker = attacker;
			this.targetPosition = targetPosition;
		}
	}

	public class RageDeactivatedEvent
	{
	}

	/// <summary>
	/// The special moves of the rage attack.
	/// </summary>
	public enum RageAttackType
	{
		Impale,
		Behead
	}

	/// <summary>
	/// The damage this character's hits must deal to fill rage.
	/// </summary>
	[SerializeField]
	private float fullRage = 100f;

	private float rage;
	private bool infiniteRage;
	private bool available;
	private List<object> disallowers = new List<object>();

	private Combatant _combatant;
	private Combatant combatant
	{
		get { return _combatant = _combatant ?? transform.GetComponentInParents<Combatant>(); }
	}

	/// <summary>
	/// Keeps rage full.
	/// </summary>
	public bool InfiniteRage
	{
		get { return infiniteRage; }
		set
		{
			infiniteRage = value;
			SetRage(rage);
		}
	}

	private void OnEnable()
	{
		GameEvents.Subscribe<DamageEvent>(OnDamage);
		GameEvents.Subscribe<RageAllowEvent>(OnRageAllow);
	}

	private void OnDisable()
	{
		GameEvents.Unsubscribe<DamageEvent>(OnDamage);
		GameEvents.Unsubscribe<RageAllowEvent>(OnRageAllow);
	}

	/// <summary>
	/// Rage fills with the damage this character deals, except by its own rage kill.
	/// </summary>
	private void OnDamage(DamageEvent damageEvent)
	{
		DamageInfo damageInfo = damageEvent.damageInfo;
		if (damageInfo.damager == combatant && damageInfo.damageResult == DamageResult.Success && !damageInfo.instantKill)
		{
			SetRage(rage + damageInfo.effectiveDamage);
		}
	}

	/// <summary>
	/// Rage is disallowed while any requester disallows it.
	/// </summary>
	private void OnRageAllow(RageAllowEvent allowEvent)
	{
		disallowers.Remove(allowEvent.requester);
		if (!allowEvent.allowed)
		{
			disallowers.Add(allowEvent.requester);
		}
		UpdateAvailable();
	}

	/// <summary>
	/// Rage changes only within 0 and full, and stays full with infinite rage.
	/// </summary>
	private void SetRage(float value)
	{
		float newRage = infiniteRage ? fullRage : Mathf.Clamp(value, 0f, fullRage);
		if (newRage == rage)
		{
			return;
		}

		rage = newRage;
		GameEvents.Invoke(new RageChangedEvent(rage / fullRage));
		UpdateAvailable();
	}

	private void UpdateAvailable()
	{
		bool nowAvailable = rage >= fullRage && disallowers.Count == 0;
		if (nowAvailable == available)
		{
			return;
		}

		available = nowAvailable;
		if (available)
		{
			GameEvents.Invoke(new RageBecameAvailableEvent());
		}
		else
		{
			GameEvents.Invoke(new RageBecameUnavailableEvent());
		}
	}

	/// <summary>
	/// True when rage is available and the target is alive; otherwise the request is denied.
	/// </summary>
	public bool Request(Combatant target)
	{
		if (available && target != null && target.gameStatus == CharacterGameStatus.active)
		{
			return true;
		}

		GameEvents.Invoke(new RageDeniedEvent());
		return false;
	}

	/// <summary>
	/// Spends the rage on an attack on the target.
	/// </summary>
	public void Activate(Combatant target, RageAttackType attackType, DamageInfo damageInfo)
	{
		SetRage(0f);
		GameEvents.Invoke(new RageActivatedEvent(target, attackType, damageInfo, combatant, target.position));
	}

	public void Deactivate()
	{
		GameEvents.Invoke(new RageDeactivatedEvent());
	}
}
