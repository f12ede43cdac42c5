/// <summary>
/// A possible target, its distance and how interesting it is.
/// </summary>
public struct TargetCombatantDistance
{
	public Combatant combatant;
	public float distance;
	public float interest;
}
