/// <summary>
/// A character took this hit.
/// </summary>
public class DamageEvent
{
	public readonly DamageInfo damageInfo;

	public DamageEvent(DamageInfo damageInfo)
	{
		this.damageInfo = damageInfo;
	}
}
