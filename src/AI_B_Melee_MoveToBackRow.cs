using UnityEngine;

/// <summary>
/// Behaviour that moves the combatant to whatever their backrow position is
/// </summary>
public class AI_B_Melee_MoveToBackRow : AI_B_MoveToRange
{

	/// <summary>
	/// Validation - we're valid unless the combatant has a target, that we can reach 
	/// and that is not yet within the attack sweet range.
	/// </summary>
	/// <returns></returns>
	public override bool IsValid()
	{

		//////////////////////////////
		// NO TARGET?
		if (targetInfo.mainTarget == null)
			return false;

		/////////////////////////////////
		// Verify we can reach our target
		if (!pathing.IsReachable(targetInfo.mainTarget.navigationEntity.currentPolygon))
			return false;

		/////////////////////////////////////////////////
		// We are valid if our targeting interface allows it AND we are not within attack range by the triangle.
		GetRangeState(targetInfo.mainTarget.position);

		return (rangeState != RangeState.InRange);
	}

	/// <summary>
	/// Updates movement so it stays within the proper position
	/// </summary>
	public override void Run()
	{
		if (rangeState == RangeState.TooFar)
		{
			travel.MoveTo(targetInfo.mainTarget.navigationEntity);
			focus.LookAlong(travel.moveDirection, false);
		}
		else if (rangeState == RangeState.TooClose)
		{
			Vector3 direction = Math.FlattenY(combatant.position - targetInfo.mainTarget.navigationEntity.position).normalized;
			travel.MoveInDirection(direction);
			focus.LookAlong(-direction);
		}
	}
}
