/// <summary>
/// The player's chained attack, played as PlayerAttackManager names it.
/// </summary>
public class A_Attack_Managed : AnimatedAction
{
}
