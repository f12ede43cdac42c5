/// <summary>
/// Global events from before GameEvents.
/// </summary>
public static class OldGameEvents
{
	public static readonly EventInfo<DamageInfo> damageEvent = new EventInfo<DamageInfo>();
}
