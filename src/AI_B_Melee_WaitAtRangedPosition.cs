using System;
using UnityEngine;

/// <summary>
/// Behavior that allows the AI to look at it's target and perform combat animations (ie. it's NOT moving)
/// </summary>
public class AI_B_Melee_WaitAtRangedPosition : AI_Behaviour, IState
{
	private AICombatControl _combatControl;
	private bool _inPosition;

	public float minRange = 0.5f;
	public float sweetRange = 1f;
	public float maxRange = 2.5f;

	private AICombatControl combatControl
	{
		get
		{
			if(_combatControl == null)
			{
				_combatControl = Hierarchy.GetComponentWithTag<AICombatControl>();
			}
			return _combatControl;
		}
	}

	/// <summary>
	/// Simple position to position validation
	/// </summary>
	/// <param name="targetPosition"></param>
	/// <returns></returns>
	bool CloseEnoughToPosition(Vector3 targetPosition)
	{
		Vector3 current = Math.FlattenY(trans.position);
		Vector3 target = Math.FlattenY(targetPosition);

		float distanceSqr = Vector3.SqrMagnitude(current - target);
		float minSqr = minRange * minRange;
		float maxSqr = maxRange * maxRange;

		if (!_inPosition)
		{
			if(distanceSqr < minSqr)
			{
				_inPosition = true;
			}
		}
		else if(_inPosition && (distanceSqr > maxSqr))
		{
			_inPosition = false;
		}

		return _inPosition;
	}

	/// <summary>
	/// Valid while latched near the travel target and no attack is allowed. Drifting out of
	/// position also unregisters us when the target is beyond waitForAttackRange.
	/// </summary>
	public bool IsValid()
	{
		///////////////////////////////////
		// Need some info to run this behaviour
		if(targetInfo.mainTarget == null)
		{
			return false;
		}
		if(travelInfo.travelTarget == null)
		{
			return false;
		}

		//////////////////////////////////////////
		// Verify we can reach our target
		if (!pathing.IsReachable(travelInfo.travelTarget.currentPolygon))
		{
			return false;
		}

		//////////////////////////////////////////////////////////////
		// Do not run this behavior if we are allowed to attack.
		if (combatControl.AttackAllowedFor(navigationEntity))
		{
			return false;
		}

		//////////////////////////////////////////
		// Are we close enough?
		bool validRange = CloseEnoughToPosition(travelInfo.travelTarget.position);

		//////////////////////////////////////////////////////
		// If we are waiting to attack, but out of range
		if (!validRange)
		{
			float waitRangeSqr = combatControl.waitForAttackRange * combatControl.waitForAttackRange;
			float targetDistanceSqr = Math.FlattenY(targetInfo.mainTarget.position - navigationEntity.position).sqrMagnitude;
			if(targetDistanceSqr > waitRangeSqr)
			{
				combatControl.UnregisterAtRange(navigationEntity);
			}
		}

		return validRange;
	}

	/// <summary>
	/// Registration happens on activation; unregistering happens only through IsValid.
	/// </summary>
	protected override void OnActivate()
	{
		combatControl.RegisterAtRange(navigationEntity);
	}

	public void Run()
	{
		if (travelInfo.travelTarget == null)
		{
			return;
		}

		//////////////////////////////////////////////////////////////
		// Face the target
		focus.LookAt(targetInfo.mainTarget.navigationEntity);
	}

	public override void DrawGizmos()
	{
		if (travelInfo.travelTarget != null)
		{

			//////////////////////////
			// Minimum Range, center of targe
			Gizmos.color = Color.green;
			GizmosUtils.DrawCircleXZ(travelInfo.travelTarget.position, minRange);

			//////////////////////////
			// MAx Range, center of targe
			Gizmos.color = Color.cyan;
			GizmosUtils.DrawCircleXZ(travelInfo.travelTarget.position, maxRange);

			//////////////////////////
			// Minimum Range, center of targe
			Gizmos.color = Color.green;
			GizmosUtils.DrawCircleXZ(travelInfo.travelTarget.position, minRange);

			//////////////////////////
			// MAx Range, center of targe
			Gizmos.color = Color.cyan;
			GizmosUtils.DrawCircleXZ(travelInfo.travelTarget.position, maxRange);
		}
	}
}
