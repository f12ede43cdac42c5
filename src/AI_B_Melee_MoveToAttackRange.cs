using System;
using UnityEngine;

/// <summary>
/// Causes the combatant to MoveTo into range of it's mainTarget.
/// 
/// This is merely a demonstration right now.  
/// 
/// Simple for now, however a more complex setup would incorporate more of a cover system,
/// whereby there are cover points around the target and we move to the closest one.
/// 
/// Additionally - there would be a pack system whereby the alpha of a wolf pack (for example),
/// might have all the omgas merely surround the target and wait for the dominant one to attack.
/// </summary>
/// 
public class AI_B_Melee_MoveToAttackRange : AI_B_MoveToRange
{

	/////////////////////////
	// We use A_Idle for attack idles, even though it's melee.  It DOES NOTHING apart from play an idle sound.
	[SerializeField] private A_IdleCombat combatIdle;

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
		{
			return false;
		}

		/////////////////////////////////////
		// Must be allowed to approach
		if (!meleeTargeting.AllowedToApproach(targetInfo.mainTarget))
		{
			return false;
		}


		/////////////////////////////////////////////////
		// We are valid if our targeting interface allows it AND we are not within attack range by the triangle.
		GetRangeState(targetInfo.mainTarget.position);
		if (rangeState == RangeState.TooClose)
		{
			return false;
		}

		return (rangeState == RangeState.TooFar || rangeState == RangeState.InRange);
	}

	/// <summary>
	/// rangeState comes from the last IsValid call. InRange faces the target and plays the idle
	/// instead of moving.
	/// </summary>
	public override void Run()
	{
		// Attempt ot get to position
		if (rangeState == RangeState.TooFar)
		{
			travel.MoveTo(targetInfo.mainTarget.navigationEntity);

			focus.LookAlong(travel.moveDirection, false);
			return;
		}

		focus.LookAt(targetInfo.mainTarget.navigationEntity);
		combatIdle.Act();
	}

	public override void DrawGizmos()
	{
		if (targetInfo.mainTarget != null)
		{

			//////////////////////////
			// Minimum Range, center of targe
			Gizmos.color = Color.green;
			GizmosUtils.DrawCircleXZ(targetInfo.mainTarget.position, rangeDefinition.minRange);

			//////////////////////////
			// MAx Range, center of targe
			Gizmos.color = Color.cyan;
			GizmosUtils.DrawCircleXZ(targetInfo.mainTarget.position, rangeDefinition.maxRange);

			///////////////////////////
			// Direct line to target
			Gizmos.color = Color.red;
			Gizmos.DrawLine(navigationEntity.position, targetInfo.mainTarget.position);
		}
	}
}
