using UnityEngine;

/// <summary>
/// Base of the behaviours that keep the combatant within one of its ranges (AI_BI_Ranges) of a target.
/// </summary>
public abstract class AI_B_MoveToRange : AI_Behaviour, IState
{
	public AI_I_MeleeTargeting meleeTargeting;

	[SerializeField]
	private RangeDefinitionType rangeType;

	private AI_BI_Ranges _ranges;
	private AI_BI_Ranges ranges
	{
		get { return _ranges = _ranges ?? character.GetComponentInChildren<AI_BI_Ranges>(); }
	}

	protected RangeDefinition rangeDefinition
	{
		get { return ranges.GetRangeDefinition(rangeType); }
	}

	protected RangeState rangeState { get; private set; }

	public abstract bool IsValid();

	public abstract void Run();

	/// <summary>
	/// Compares the flat distance to the target with the range's minRange and maxRange and keeps the result in rangeState.
	/// </summary>
	protected RangeState GetRangeState(Vector3 targetPosition)
	{
		float distanceSqr = Math.FlattenY(targetPosition - trans.position).sqrMagnitude;
		if (distanceSqr < rangeDefinition.minRange * rangeDefinition.minRange)
		{
			rangeState = RangeState.TooClose;
		}
		else if (distanceSqr > rangeDefinition.maxRange * rangeDefinition.maxRange)
		{
			rangeState = RangeState.TooFar;
		}
		else
		{
			rangeState = RangeState.InRange;
		}
		return rangeState;
	}
}
