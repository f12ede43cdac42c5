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
	}

	/// <summary>
	/// Keeps rage full.
	/// </summary>
	public bool InfiniteRage { get; set; }
}
