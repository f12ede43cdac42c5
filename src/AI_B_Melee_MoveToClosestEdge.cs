using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// AI behaviour that will cause the enemy to mvoe towards the closest edge, 
/// offset from the target player or NPC, such that the character will begin attacking
/// after reaching the edge.
/// 
/// We do this when we find that a player cannot be reached.  
/// The closest reachable position is what we are referring to as the "second best position"
/// </summary>
public class AI_B_Melee_MoveToClosestEdge : AI_Behaviour, IState
{

	private Vector3 walkTargetPosition = Vector3.zero;

	private Vector3 cachedTargetPositionForSecondBest;

	private bool updatePositions;

	private bool _inPosition;

	public float minRange = 2f;
	public float maxRange = 3f;

	/// <summary>
	/// Recalculate second best position when player moves too far away from target
	/// </summary>
	public float secondBestRecalculationThreshold = 3.0f;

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
	/// Applies only when the target cannot be reached. The edge point is computed again when none
	/// exists yet, held at zero, or when the target has drifted more than the threshold.
	/// </summary>
	public bool IsValid()
	{		
		if (targetInfo.mainTarget == null) { return false; }

		/////////////////////////////////
		// Verify we can reach our target
		bool canReach = pathing.IsReachable(targetInfo.mainTarget.navigationEntity.currentPolygon);
		if (canReach) { return false; }

		updatePositions = shouldUpdateAllPositions;
		// Vector3.zero marks "not yet computed", so a real edge point at the world origin would be
		// computed again each time.
		if (walkTargetPosition == Vector3.zero || updatePositions)
		{
			cachedTargetPositionForSecondBest = targetInfo.mainTarget.position;
			walkTargetPosition = GetSecondBest(targetInfo.mainTarget.position);
		}

		bool validRange = CloseEnoughToPosition(walkTargetPosition);

		return !validRange;
	}

	public void Run()
	{
		// Attempt ot get to position

		if(updatePositions)
		{
			walkTargetPosition = GetSecondBest(targetInfo.mainTarget.position);
		}

		/////////////////////////////////
		// BEGIN MOVING
		travel.MoveTo(walkTargetPosition);

		////////////////////////////
		// LOOK WHERE YOU ARE GOING TO KEEP THE COMBAT FEELING I LIKE WITH ORCS THAT LOOK AND MOVE LIKE LIVING BEINGS
		focus.LookAlong(travel.moveDirection, false);
	}

	/// <summary>
	/// Compares squared flat drift against the squared threshold, e.g. 3 units of drift gives 9.
	/// </summary>
	bool shouldUpdateAllPositions
	{
		get
		{
			float distance = Math.FlattenY(targetInfo.mainTarget.position - cachedTargetPositionForSecondBest).sqrMagnitude;
			if (distance > secondBestRecalculationThreshold * secondBestRecalculationThreshold)
			{
				return true;
			}
			return false;
		}
	}

	/// <summary>
	/// Picks the reachable polygon whose playerPosition is closest to the target, then takes the
	/// nearest point on its edges. With no reachable set, it returns our own position.
	/// </summary>
	public Vector3 GetSecondBest(Vector3 target)
	{
		HashSet<NavigationPolygon> reachableInLevel = pathing.reachablePolygons;
		if (reachableInLevel == null)
		{
			return navigationEntity.position;
		}
		float closestDistanceToTarget = Mathf.Infinity;
		NavigationPolygon polygon = null;

		foreach (NavigationPolygon item in reachableInLevel)
		{
			float distance = (item.playerPosition - target).sqrMagnitude;
			if (distance < closestDistanceToTarget)
			{
				closestDistanceToTarget = distance;
				polygon = item;
			}
		}
		return polygon.GetClosestPointOnEdges(target);
	}
}
