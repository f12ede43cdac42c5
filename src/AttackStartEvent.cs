/// <summary>
/// The attacker started an attack on the target.
/// </summary>
public class AttackStartEvent
{
	public readonly Combatant attacker;
	public readonly Combatant target;

	public AttackStartEvent(Combatant attacker, Combatant target)
	{
		this.attacker = attacker;
		this.target = target;
	}
}
