using UnityEngine;

/// <summary>
/// On a hurt collider: while the shield is up, a hit that can be blocked is Blocked and deals no damage.
/// </summary>
public class BlockModifier : DamageModifier
{
	[SerializeField]
	private A_Block blockAction;

	public override DamageInfo Modify(DamageInfo damageInfo)
	{
		if (blockAction.isBlocking && damageInfo.canBeBlocked)
		{
			damageInfo.damageResult = DamageResult.Blocked;
			damageInfo.damage = 0f;
		}
		return damageInfo;
	}
}
