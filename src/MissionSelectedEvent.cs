/// <summary>
/// A flow event: the player chose this mission.
/// </summary>
public class MissionSelectedEvent
{
	public readonly MissionInfo selectedMission;

	public MissionSelectedEvent(MissionInfo selectedMission)
	{
		this.selectedMission = selectedMission;
	}
}
