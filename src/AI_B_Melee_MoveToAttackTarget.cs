using UnityEngine;

/// <summary>
/// Causes the combatant to MoveTo into position for a melee pack hunter attack.
/// 
/// This uses 1:1 combat such that the main target only can be attacked by the main combatant.
/// 
/// Other friendlies working within the main combatant's combat faction/s will wait to attack when
/// there is another combatant within combat with the main target such that the WAIT sequence will kick in.
/// This will prevent the main target being subjected to overwhelming hits/damage from multiple attackers and be in line
/// with 1:1 combat.
/// 
/// To use 1:1 combat, the combat system must have this factions setup correctly.  
/// 
/// It's better to use AI_B_Melee_MoveToAttackRange
/// 
/// </summary>
public class AI_B_Melee_MoveToAttackTarget : AI_Behaviour, IState
{
	// Make sure we've got our event reference
	public CharacterEvents characterEvents;

	private bool _inPosition;

	public float minRange = 2f;
	public float maxRange = 3f;

	/// <summary>
	/// Simple position to position validation
	/// </summary>
	/// <param name="targetPosition"></param>
	/// <returns></returns>
	protected bool CloseEnoughToPosition(Vector3 targetPosition)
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
	/// Applies while we are not yet latched in position. Being close makes this invalid so other
	/// behaviours can take over.
	/// </summary>
	public bool IsValid()
	{
		////////////////////////////////
		// NO TARGET?
		if (targetInfo.mainTarget == null)
			return false;

		/////////////////////////////
		// 1. Is there a clear path between our target and us?
		if (!pathing.IsReachable(targetInfo.mainTarget.navigationEntity.currentPolygon))
		{
			return false;
		}

		//////////////////////////////////
		// 2. Attack is ongoing?
		bool validRange = CloseEnoughToPosition(targetInfo.mainTarget.position);
		if (validRange)
			return false;

		return true;
	}

	protected override void OnActivate()
	{
	}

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

	public override void DrawGizmos()
	{
		if (targetInfo.mainTarget != null)
		{

			//////////////////////////
			// Minimum Range, center of targe
			Gizmos.color = Color.green;
			GizmosUtils.DrawCircleXZ(targetInfo.mainTarget.position, minRange);

			//////////////////////////
			// MAx Range, center of targe
			Gizmos.color = Color.cyan;
			GizmosUtils.DrawCircleXZ(targetInfo.mainTarget.position, maxRange);

			///////////////////////////
			// Direct line to target
			Gizmos.color = Color.red;
			Gizmos.DrawLine(navigationEntity.position, targetInfo.mainTarget.position);

		}
	}
}
