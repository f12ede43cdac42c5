/// <summary>
/// The combat of this attack-wave segment has ended.
/// </summary>
public class CombatModeEndEvent
{
	public readonly AttackWaveSegment segment;

	public CombatModeEndEvent(AttackWaveSegment segment)
	{
		this.segment = segment;
	}
}
