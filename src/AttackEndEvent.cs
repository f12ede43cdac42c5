/// <summary>
/// The attacker's attack ended.
/// </summary>
public class AttackEndEvent
{
	public readonly Combatant attacker;

	public AttackEndEvent(Combatant attacker)
	{
		this.attacker = attacker;
	}
}
