/// <summary>
/// Global events from before GameEvents; each damage is passed on to GameEvents as a DamageEvent.
/// </summary>
public static class OldGameEvents
{
	public static readonly EventInfo<DamageInfo> damageEvent = new EventInfo<DamageInfo>();

	static OldGameEvents()
	{
		damageEvent.Subscribe(damageInfo => GameEvents.Invoke(new DamageEvent(damageInfo)));
	}
}
