/// <summary>
/// The attack control's input: BM_Attack matches its set value, BM_RageAttack Attack3.
/// </summary>
public enum AttackInput
{
	None,
	Attack1,
	Attack2,
	Attack3
}
