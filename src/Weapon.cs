using UnityEngine;

/// <summary>
/// What a weapon deals: each hit gets a fresh copy of its damage, dealt by the combatant holding it.
/// </summary>
public class Weapon : MonoBehaviour
{
	[SerializeField]
	private DamageInfo damage = new DamageInfo(DamageType.melee, 10f);

	private Combatant _owner;
	private Combatant owner
	{
		get
		{
			if(_owner == null)
			{
				_owner = transform.GetComponentInParents<Combatant>();
			}
			return _owner;
		}
	}

	public DamageInfo damageInfo
	{
		get
		{
			DamageInfo info = damage.Copy();
			info.damager = owner;
			return info;
		}
	}
}
