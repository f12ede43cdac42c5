/// <summary>
/// A character died of this hit.
/// </summary>
public class DeathEvent
{
	public readonly DamageInfo damageInfo;

	public DeathEvent(DamageInfo damageInfo)
	{
		this.damageInfo = damageInfo;
	}
}
