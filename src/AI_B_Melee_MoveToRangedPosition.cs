using System;
using UnityEngine;

/// <summary>
/// AI behaviour that will cause the enemy to move towards the a ranged position, 
/// offset from the target player or NPC, such that the character will begin attacking
/// after reaching it.
/// 
/// Used with combat orchestration for 1:1 combat
/// </summary>
/// 
public class AI_B_Melee_MoveToRangedPosition : AI_Behaviour, IState
{

	private AICombatControl _combatControl;
	private bool _inPosition;
	private AI_MeleeRangePosition rangedPosition;

	public float minRange = 1f;
	public float maxRange = 2f;

	private AICombatControl combatControl
	{
		get
		{
			if (_combatControl == null)
			{
				_combatControl = Hierarchy.GetComponentWithTag<AICombatControl>();
			}
			return _combatControl;
		}
	}

	bool CloseEnoughToPosition(Vector3 targetPosition)
	{
		return CloseEnoughToPosition(targetPosition, minRange, maxRange);
	}

	/// <summary>
	/// Simple position to position validation
	/// </summary>
	/// <param name="targetPosition"></param>
	/// <returns></returns>
	bool CloseEnoughToPosition(Vector3 targetPosition, float minimumRange, float maximumRange)
	{
		Vector3 current = Math.FlattenY(trans.position);
		Vector3 target = Math.FlattenY(targetPosition);

		float distanceSqr = Vector3.SqrMagnitude(current - target);
		float minSqr = (minimumRange * minimumRange);
		float maxSqr = (maximumRange * maximumRange);

		if (!_inPosition)
		{
			if (distanceSqr < minSqr)
			{
				_inPosition = true;
			}
		}
		else if (_inPosition && (distanceSqr > maxSqr))
		{
			_inPosition = false;
		}

		return _inPosition;
	}

	/// <summary>
	/// Holds a free waiting spot only while we may not attack. A spot whose polygon is missing or
	/// no longer reachable is given back so another combatant can claim it.
	/// </summary>
	public bool IsValid()
	{
		if (targetInfo.mainTarget == null)
		{
			return false;
		}

		///////////////////////////////////
		// Do not run this behavior if our combatControl indicates that we are allowed to attack.
		if (combatControl.AttackAllowedFor(navigationEntity))
		{
			return false;
		}

		if (rangedPosition == null)
		{
			// The spot is requested lazily and kept across frames, so each combatant holds at most
			// one at a time.
			rangedPosition = combatControl.RequestFreePosition(navigationEntity);
		}

		if (rangedPosition == null)
		{
			return false;
		}

		if ((rangedPosition.navigator.currentPolygon == null)
			|| (!pathing.reachablePolygons.Contains(rangedPosition.navigator.currentPolygon)))
		{
			combatControl.GiveUpFreePosition(rangedPosition, navigationEntity);
			rangedPosition = null;
			return false;
		}

		bool validRange = CloseEnoughToPosition(rangedPosition.navigator.position);


		// Valid until latched within minRange of the spot, with hysteresis out to maxRange.
		return !validRange;
	}

	/// <summary>
	/// Within waitForAttackRange plus a 0.5 margin of the target, in full 3D distance, not
	/// flattened.
	/// </summary>
	bool WithinRangedPosition(Vector3 targetPosition)
	{
		float distance = (targetPosition - navigationEntity.position).sqrMagnitude;
		float threshold = combatControl.waitForAttackRange + 0.5f;
		if (distance < threshold * threshold)
		{
			return true;
		}
		return false;
	}

	protected override void OnActivate()
	{
		if (rangedPosition == null)
		{
			rangedPosition = combatControl.RequestFreePosition(navigationEntity);
		}
	}

	/// <summary>
	/// Keeps the spot on deactivation unless it has become unreachable, so returning to this
	/// behaviour reuses the same spot.
	/// </summary>
	protected override void OnDeactivate()
	{
		if ((rangedPosition != null)
			&& !pathing.IsReachable(rangedPosition.navigator.currentPolygon))
		{
			combatControl.GiveUpFreePosition(rangedPosition, navigationEntity);
			rangedPosition = null;
			Debug.Log("Deactivate - no longer reachable!");
		}
	}

	public void Run()
	{
		if (rangedPosition == null)
		{
			return;
		}
		// Attempt ot get to position

		/////////////////////////////////
		// BEGIN MOVING
		travel.MoveTo(rangedPosition.navigator);

		// Near the target we face it; otherwise we face the direction of travel.
		if (WithinRangedPosition(targetInfo.mainTarget.position))
		{
			focus.LookAt(targetInfo.mainTarget.navigationEntity);
		}
		else
		{
			////////////////////////////
			// LOOK WHERE YOU ARE GOING TO KEEP THE COMBAT FEELING I LIKE WITH ORCS THAT LOOK AND MOVE LIKE LIVING BEINGS
			focus.LookAlong(travel.moveDirection, false);
		}
	}

	public override void DrawGizmos()
	{
		if (rangedPosition != null)
		{

			////////////////////////////
			// Target line
			Color color = Color.cyan;
			color.a = .3f;
			Gizmos.color = color;
			Gizmos.DrawLine(navigationEntity.position, rangedPosition.navigator.position);

			//////////////////////////
			// Minimum Range, center of targe
			Gizmos.color = Color.green;
			GizmosUtils.DrawCircleXZ(rangedPosition.navigator.position, minRange);

			//////////////////////////
			// MAx Range, center of target
			Gizmos.color = Color.cyan;
			GizmosUtils.DrawCircleXZ(rangedPosition.navigator.position, maxRange);

			//////////////////////////
			// Minimum Range, center of targe
			Gizmos.color = Color.green;
			GizmosUtils.DrawCircleXZ(rangedPosition.navigator.position, minRange);

			//////////////////////////
			// MAx Range, center of targe
			Gizmos.color = Color.cyan;
			GizmosUtils.DrawCircleXZ(rangedPosition.navigator.position, maxRange);

		}
	}
}
