using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Orchestrates melee combat around the player: the free waiting positions at waitForAttackRange,
/// and one attacker at a time, taking turns among those registered as waiting at range.
/// </summary>
public class AICombatControl : MonoBehaviour
{
	public float waitForAttackRange = 3.5f;

	[SerializeField]
	private int positionCount = 4;

	private List<AI_MeleeRangePosition> positions = new List<AI_MeleeRangePosition>();
	private List<NavigationEntity> atRange = new List<NavigationEntity>();

	private PlayerSpawner _playerSpawner;
	private PlayerSpawner playerSpawner
	{
		get { return _playerSpawner = _playerSpawner ?? Hierarchy.GetComponentWithTag<PlayerSpawner>("PlayerSpawner"); }
	}

	private void Start()
	{
		for (int i = 0; i < positionCount; i++)
		{
			positions.Add(AI_MeleeRangePosition.CreateMeleeRangePosition(transform.position));
		}
		GameEvents.Subscribe<AttackEndEvent>(OnAttackEnded);
		GameEvents.Subscribe<DeathEvent>(OnDeath);
	}

	private void OnDestroy()
	{
		GameEvents.Unsubscribe<AttackEndEvent>(OnAttackEnded);
		GameEvents.Unsubscribe<DeathEvent>(OnDeath);
	}

	/// <summary>
	/// The positions stand in a ring around the player.
	/// </summary>
	private void Update()
	{
		if (playerSpawner.playerInstance == null)
		{
			return;
		}
		for (int i = 0; i < positions.Count; i++)
		{
			Vector3 offset = Quaternion.Euler(0f, 360f * i / positions.Count, 0f) * Vector3.forward * waitForAttackRange;
			positions[i].navigator.position = playerSpawner.playerInstance.position + offset;
		}
	}

	/// <summary>
	/// The first of those waiting at range has the turn; those removed from the scene (a wave cleared) leave the queue.
	/// </summary>
	public bool AttackAllowedFor(NavigationEntity entity)
	{
		atRange.RemoveAll(e => e == null);
		return atRange.Count > 0 && atRange[0] == entity;
	}

	/// <summary>
	/// Claims the free position nearest to the entity for it; null when all are taken.
	/// </summary>
	public AI_MeleeRangePosition RequestFreePosition(NavigationEntity entity)
	{
		AI_MeleeRangePosition nearest = null;
		foreach (AI_MeleeRangePosition position in positions)
		{
			if (position.available && (nearest == null
				|| (position.navigator.position - entity.position).sqrMagnitude < (nearest.navigator.position - entity.position).sqrMagnitude))
			{
				nearest = position;
			}
		}
		if (nearest != null)
		{
			nearest.ClaimPosition(entity);
		}
		return nearest;
	}

	public void GiveUpFreePosition(AI_MeleeRangePosition position, NavigationEntity entity)
	{
		position.FreePosition(entity);
	}

	public void RegisterAtRange(NavigationEntity entity)
	{
		if (!atRange.Contains(entity))
		{
			atRange.Add(entity);
		}
	}

	public void UnregisterAtRange(NavigationEntity entity)
	{
		atRange.Remove(entity);
	}

	/// <summary>
	/// After its attack the attacker goes to the back of the queue and the next one has the turn.
	/// </summary>
	private void OnAttackEnded(AttackEndEvent attackEnd)
	{
		NavigationEntity attacker = attackEnd.attacker.navigationEntity;
		if (AttackAllowedFor(attacker))
		{
			atRange.RemoveAt(0);
			atRange.Add(attacker);
		}
	}

	/// <summary>
	/// The dead leave the queue and their position.
	/// </summary>
	private void OnDeath(DeathEvent death)
	{
		NavigationEntity victim = death.damageInfo.victim.navigationEntity;
		atRange.Remove(victim);
		foreach (AI_MeleeRangePosition position in positions)
		{
			if (position.occupant == victim)
			{
				position.FreePosition(victim);
			}
		}
	}
}
