using UnityEngine;

/// <summary>
/// Behaviour that lets the AI advance to it's hang back range.
/// </summary>
public class AI_B_Melee_AdvanceToHangBackRange : AI_Behaviour, IState 
{
	/// <summary>
	/// Interface to test for melee and hangback ranges
	/// </summary>
	public AI_I_TestMeleeRange ranger;
	public AI_I_MeleeTargeting meleeTargeting;

	/// <summary>
	/// True while the flattened distance is still beyond maxSweetRange. Only the XZ plane
	/// counts: height differences are dropped before measuring.
	/// </summary>
	private bool BeyondHangBackRange(Vector3 targetPosition)
	{
		Vector3 current = Math.FlattenY(trans.position);
		Vector3 target = Math.FlattenY(targetPosition); 

		// Squared lengths avoid a square root; maxSweetRange is squared to match, e.g. a range of
		// 3 compares against 9.
		float distanceSqr = Vector3.SqrMagnitude(current - target);
		float maxSqr = (ranger.meleeRange.maxSweetRange * ranger.meleeRange.maxSweetRange);

		return distanceSqr > maxSqr;
	}

	/// <summary>
	/// Applies only while the target is farther than maxSweetRange and its current polygon is
	/// reachable.
	/// </summary>
	public bool IsValid()
	{
		////////////////////////////////
		// NO TARGET?
		if (targetInfo.mainTarget == null)
			return false;

		/////////////////////////////
		// Still outside the hang back range?
		if (!BeyondHangBackRange(targetInfo.mainTarget.navigationEntity.position))
		{
			return false;
		}

		//////////////////////////////////
		// Can't reach target?
		if (!pathing.IsReachable(targetInfo.mainTarget.navigationEntity.currentPolygon))
			return false;

		return true;
	}

	/// <summary>
	/// Locking the travel target onto the main target's transform lets MoveTo follow it as it
	/// moves.
	/// </summary>
	public void Run()
	{
		// Attempt ot get to position

		/////////////////////////////////////
		// Lock on to our travel target 
		travelInfo.travelTarget.LockOn(targetInfo.mainTarget.transform);

		/////////////////////////////////
		// BEGIN MOVING
		travel.MoveTo(travelInfo.travelTarget);

		////////////////////////////
		// LOOK WHERE YOU ARE GOING TO KEEP THE COMBAT FEELING I LIKE WITH ORCS THAT LOOK AND MOVE LIKE LIVING BEINGS
		focus.LookAlong(travel.moveDirection, false);
	}

	/// <summary>
	/// Draws the target line and the minimum circle, sweet ring and maximum circle, all centred on
	/// the target.
	/// </summary>
	public override void DrawGizmos()
	{
		if (targetInfo.mainTarget != null)
		{

			////////////////////////////
			// Target line
			Color color = Color.cyan; 
			color.a = .3f;
			Gizmos.color = color;
			Gizmos.DrawLine(navigationEntity.position, targetInfo.mainTarget.navigationEntity.position);

			//////////////////////////
			// Minimum Range, center of targe
			Gizmos.color = Color.red;
			GizmosUtils.DrawCircleXZ(targetInfo.mainTarget.navigationEntity.position, ranger.meleeRange.minimumRange);

			///////////////////////////////
			// Sweet Range, center of targe
			Gizmos.color = Color.green;
			GizmosUtils.DrawRingXZ(targetInfo.mainTarget.navigationEntity.position, ranger.meleeRange.minSweetRange, ranger.meleeRange.maxSweetRange);

			//////////////////////////
			// MAx Range, center of targe
			Gizmos.color = Color.cyan;
			GizmosUtils.DrawCircleXZ(targetInfo.mainTarget.navigationEntity.position, ranger.meleeRange.maximumRange);
		}
	}

}
