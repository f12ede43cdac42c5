using UnityEngine;

/// <summary>
/// On a target: which of its enemies may approach it and attack it, as the scene's AICombatControl
/// gives the turns.
/// </summary>
public class EnemyAttackPermissions : MonoBehaviour
{
	private AICombatControl _combatControl;
	private AICombatControl combatControl
	{
		get { return _combatControl = _combatControl ?? Hierarchy.GetComponentWithTag<AICombatControl>(); }
	}

	public bool AllowedToAttack(Combatant attacker)
	{
		return combatControl.AttackAllowedFor(attacker.navigationEntity);
	}

	public bool AllowedToApproach(Combatant attacker)
	{
		return combatControl.AttackAllowedFor(attacker.navigationEntity);
	}
}
