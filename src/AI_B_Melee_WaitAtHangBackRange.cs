using System;
using UnityEngine;

/// <summary>
/// Behaviour that causes the AI to just turn and stop to face the enemy.
/// 
/// This is meant to be played when the enemy is at the correct range
/// </summary>
public class AI_B_Melee_WaitAtHangBackRange : AI_Behaviour, IState
{
	/// <summary>
	/// Interface to test for melee and hangback ranges
	/// </summary>
	public AI_I_TestMeleeRange ranger;
	public AI_I_MeleeTargeting meleeTargeting;

	private bool _wasAlreadyInPosition = false;

	/// <summary>
	/// Tests if within range of another position - using Minimum and Maximum Range
	/// </summary>
	/// <param name="targetPosition"></param>
	/// <returns></returns>
	bool WithinRangeOf(Vector3 targetPosition)
	{
		Vector3 current = Math.FlattenY(trans.position);
		Vector3 target = Math.FlattenY(targetPosition);

		float distanceSqr = Vector3.SqrMagnitude(current - target);

		float minSqr = (ranger.meleeRange.minimumRange * ranger.meleeRange.minimumRange);
		float minSweetSqr = (ranger.meleeRange.minSweetRange * ranger.meleeRange.minSweetRange);
		float maxSweetSqr = (ranger.meleeRange.maxSweetRange * ranger.meleeRange.maxSweetRange);
		float maxSqr = (ranger.meleeRange.maximumRange * ranger.meleeRange.maximumRange);

		// Entry needs the narrower sweet band between minSweetRange and maxSweetRange. Once
		// inside, we stay until outside the wider minimumRange to maximumRange band, which
		// prevents oscillation.
		if (!_wasAlreadyInPosition)
		{
			if ((distanceSqr < maxSweetSqr) && (distanceSqr > minSweetSqr))
			{
				_wasAlreadyInPosition = true;
				return true;
			}
			return false;
		}
		else
		{
			if ((distanceSqr > minSqr) && (distanceSqr < maxSqr))
			{
				return true;
			}
			_wasAlreadyInPosition = false;
			return false;
		}
	}

	/// <summary>
	/// Applies while within the hang back band.
	/// </summary>
	public bool IsValid()
	{
		////////////////////////////////
		// NO TARGET?
		if (targetInfo.mainTarget == null)
			return false;

		/////////////////////////////////////////////////
		// We are valid if within our hang back range
		bool validRange = WithinRangeOf(targetInfo.mainTarget.position);

		return validRange;
	}

	public void Run()
	{
		////////////////////////////
		// Face the target
		focus.LookAt(targetInfo.mainTarget.navigationEntity);
	}

	public override void DrawGizmos()
	{
		if (targetInfo.mainTarget != null)
		{

			////////////////////////////
			// Target line
			Color color = Color.cyan;
			color.a = .3f;
			Gizmos.color = color;
			Gizmos.DrawLine(navigationEntity.position, targetInfo.mainTarget.position);

			//////////////////////////
			// Minimum Range, center of targe
			Gizmos.color = Color.red;
			GizmosUtils.DrawCircleXZ(targetInfo.mainTarget.position, ranger.meleeRange.minimumRange);

			///////////////////////////////
			// Sweet Range, center of targe
			Gizmos.color = Color.green;
			GizmosUtils.DrawRingXZ(targetInfo.mainTarget.position, ranger.meleeRange.minSweetRange, ranger.meleeRange.maxSweetRange);

			//////////////////////////
			// MAx Range, center of targe
			Gizmos.color = Color.cyan;
			GizmosUtils.DrawCircleXZ(targetInfo.mainTarget.position, ranger.meleeRange.maximumRange);
		}
	}


}
