using UnityEngine;

/// <summary>
/// On a target: which of its enemies may approach it and attack it.
/// </summary>
public class EnemyAttackPermissions : MonoBehaviour
{
	public bool AllowedToAttack(Combatant attacker)
	{
		throw new System.NotImplementedException();
	}

	public bool AllowedToApproach(Combatant attacker)
	{
		throw new System.NotImplementedException();
	}
}
