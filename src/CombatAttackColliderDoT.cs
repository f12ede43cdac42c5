using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Damage-over-time zone: an enemy collider is hit on entry and then every damageInterval seconds
/// until it leaves.
/// </summary>
public class CombatAttackColliderDoT : MonoBehaviour
{
	
	public Weapon weapon;
	
	LinkedList<CombatDamageCollider> insiders = new LinkedList<CombatDamageCollider>();

	Combatant _owner;
	Combatant owner
	{
		get
		{
			if (_owner == null)
			{
				_owner = transform.GetComponentInParents<Combatant>();
			}
			return _owner;
		}
	}

	ColliderAdder _col;
	ColliderAdder col
	{
		get
		{
			if (_col == null)
			{
				_col = GetComponent<ColliderAdder>();
			}
			return _col;
		}
	}

	Transform _trans;
	Transform trans
	{
		get
		{
			if (_trans == null)
			{
				_trans = transform;
			}
			return _trans;
		}
	}

	public float damageInterval = 1f;
	void Awake()
	{
		SetUnlethal();
	}

	public void SetLethal()
	{
		// Clearing insiders also ends each running hit loop at its next check.
		insiders.Clear();
		col.AddCollider();
	}

	public void SetUnlethal()
	{
		// A removed collider sends no exit, so the insiders are cleared here too.
		insiders.Clear();
		col.RemoveCollider();
	}

	void OnTriggerEnter(Collider other)
	{
		CombatDamageCollider cdc = other.gameObject.GetComponent<CombatDamageCollider>();
		if (cdc != null)
		{
		    Combatant cdcOwner =   cdc.owner;
			if (cdcOwner == null || cdcOwner.entity.faction == owner.entity.faction)
			{
				return;
			}
			
			if (!insiders.Contains(cdc))
			{
				StartCoroutine(DoHitsOn(insiders.AddLast(cdc)));
			}
		}
	}

	void OnTriggerExit(Collider other)
	{
		CombatDamageCollider cdc = other.gameObject.GetComponent<CombatDamageCollider>();
		if (cdc != null)
		{
		    Combatant cdcOwner =   cdc.owner;
		    if (cdcOwner == null || cdcOwner.entity.faction == owner.entity.faction)
			{
				return;
			}
			
			insiders.Remove(cdc);

		}
	}

	IEnumerator DoHitsOn(LinkedListNode<CombatDamageCollider> node)
	{
		CombatDamageCollider target = node.Value;
		// The loop runs while its own entry stays listed (a removed entry has no list), so a target
		// that leaves and comes back is hit by the new loop alone. With damageInterval 1, a target
		// inside for 2.5 s takes 3 hits, at 0, 1 and 2 s.
		while(node.List == insiders)
		{
			if (target == null)
			{
				insiders.Remove(target);
				break;
			}
			DoHit(target);
			yield return new WaitForSeconds(damageInterval);

		}
	}

	void DoHit(CombatDamageCollider target)
	{
		DamageInfo info = weapon.damageInfo;

		Transform targTans = target.transform;
		// The impact direction points from this zone's origin to the target's origin.
		Vector3 impactVector = (targTans.position - trans.position).normalized;
		
		info.impactInfo = new CombatImpactInfo(targTans.position, impactVector);
		
		target.GetHit(info);

	}
}
