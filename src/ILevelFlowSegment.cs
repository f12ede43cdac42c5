/// <summary>
/// Marks the screens that are segments of a level's flow (Checkpoint and
/// SendCombatEndEventWhenFinished attach only to these).
/// </summary>
public interface ILevelFlowSegment
{
}
