using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A character that fights: what it is, its status and place, and the combatants attacking it.
/// It sits with the character's CharacterStatus and is known to the CombatantRegistration.
/// </summary>
public class Combatant : MonoBehaviour
{
	public Entity entity = new Entity();
	public NavigationEntity navigationEntity;

	[SerializeField]
	private float threatLevel = 1f;

	[SerializeField]
	private float attractionLevel = 1f;

	private List<Combatant> attackers = new List<Combatant>();

	private Transform _cachedTransform;
	public Transform cachedTransform
	{
		get
		{
			if(_cachedTransform == null)
			{
				_cachedTransform = transform;
			}
			return _cachedTransform;
		}
	}

	private CharacterStatus _status;
	public CharacterGameStatus gameStatus
	{
		get
		{
			if(_status == null)
			{
				_status = GetComponent<CharacterStatus>();
			}
			return _status.gameStatus;
		}
	}

	private CombatantRegistration registration;

	public Vector3 position
	{
		get { return cachedTransform.position; }
	}

	/// <summary>
	/// How much this combatant counts as an attacker.
	/// </summary>
	public float ThreatLevel
	{
		get { return threatLevel; }
	}

	/// <summary>
	/// The sum of its attackers' threat levels.
	/// </summary>
	public float TotalThreatReceived
	{
		get
		{
			float total = 0f;
			foreach(Combatant attacker in attackers)
			{
				total += attacker.ThreatLevel;
			}
			return total;
		}
	}

	/// <summary>
	/// How much enemies want to target this combatant (a factor on their interest).
	/// </summary>
	public float AttractionLevel
	{
		get { return attractionLevel; }
	}

	private void Start()
	{
		registration = Hierarchy.GetComponentWithTag<CombatantRegistration>("CombatantRegistration");
		registration.Register(this);
	}

	private void OnDestroy()
	{
		if(registration != null)
		{
			registration.Unregister(this);
		}
	}

	public void RegisterAsAttacker(Combatant attacker)
	{
		if(!attackers.Contains(attacker))
		{
			attackers.Add(attacker);
		}
	}

	public void UnregisterAsAttacker(Combatant attacker)
	{
		attackers.Remove(attacker);
	}

	public bool BeingAttackedBy(Combatant attacker)
	{
		return attackers.Contains(attacker);
	}
}
