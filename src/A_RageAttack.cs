/// <summary>
/// The player's rage attack: one of its special moves on the target.
/// </summary>
public class A_RageAttack : AnimatedAction
{
	/// <summary>
	/// The number of special moves.
	/// </summary>
	public int RageAttackCount
	{
		get { throw new System.NotImplementedException(); }
	}

	/// <summary>
	/// The special move to use while ForceRageEnabled is set.
	/// </summary>
	public int ForceRageIndex { get; set; }

	public bool ForceRageEnabled { get; set; }
}
