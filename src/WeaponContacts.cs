/*
 * Resolves the owning Combatant from its parents on first use and provides a weapon-contact check
 * that takes an AttackInput.
 */
using UnityEngine;

public class WeaponContacts : MonoBehaviour
{
	private Combatant _combatant;
	
	private Combatant combatant
	{
		get
		{
			return _combatant = _combatant ?? transform.GetComponentInParents<Combatant>();
		}
	}
	
	public void CheckWeaponContact(AttackInput input)
	{
		
	}
}
