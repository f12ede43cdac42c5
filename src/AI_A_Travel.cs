using UnityEngine;

/// <summary>
/// Moves an AI character along its path to a navigation entity or a point, or straight along a direction.
/// </summary>
public class AI_A_Travel : AnimatedAction
{
	public Vector3 moveDirection { get; private set; }

	private AI_I_Pathing _pathing;
	private AI_I_Pathing pathing
	{
		get { return _pathing = _pathing ?? character.GetComponentInChildren<AI_I_Pathing>(); }
	}

	private TravelInfo _travelInfo;
	private TravelInfo travelInfo
	{
		get { return _travelInfo = _travelInfo ?? character.GetComponentInChildren<TravelInfo>(); }
	}

	private A_MoveInDirection _mover;
	private A_MoveInDirection mover
	{
		get { return _mover = _mover ?? character.GetComponentInChildren<A_MoveInDirection>(); }
	}

	/// <summary>
	/// Heads along the pathing's steering line; without a path yet it stands still. The travel
	/// target follows the entity, so it marks where the character is going.
	/// </summary>
	public void MoveTo(INavigationEntity target)
	{
		if (!ReferenceEquals(target, travelInfo.travelTarget))
		{
			travelInfo.travelTarget.LockOn(target.connectedGameObject.transform);
		}
		Line line = pathing.GetLine(pathing.GetPath(navigationEntity, target), navigationEntity, target);
		MoveInDirection(line == null ? Vector3.zero : Math.FlattenY(line.destination - line.origin));
	}

	public void MoveTo(Vector3 position)
	{
		travelInfo.travelTarget.SetTo(position);
		MoveTo(travelInfo.travelTarget);
	}

	public void MoveInDirection(Vector3 direction)
	{
		moveDirection = direction.normalized;
		mover.Move(moveDirection);
	}
}
