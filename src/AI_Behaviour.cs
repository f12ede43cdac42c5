/*
 * Gives the AI behaviours, which are character states, short access to their character: its
 * transform and the Combatant, NavigationEntity, TargetInfo, TravelInfo, pathing, travel and
 * rotate components found in the character's children. Each component is looked up on first read
 * and kept; while a lookup finds nothing it returns null and is tried again on the next read.
 * Gizmos are drawn only for the behaviour that is active.
 */
using UnityEngine;

/// <summary>
/// Base of the AI behaviours: the character's parts they read and the actions they drive.
/// The active behaviour draws its gizmos.
/// </summary>
public abstract class AI_Behaviour : CharacterState
{
	protected Transform trans
	{
		get { return character.trans; }
	}

	private Combatant _combatant;
	protected Combatant combatant
	{
		get { return _combatant = _combatant ?? character.GetComponentInChildren<Combatant>(); }
	}

	private NavigationEntity _navigationEntity;
	protected NavigationEntity navigationEntity
	{
		get { return _navigationEntity = _navigationEntity ?? character.GetComponentInChildren<NavigationEntity>(); }
	}

	private TargetInfo _targetInfo;
	protected TargetInfo targetInfo
	{
		get { return _targetInfo = _targetInfo ?? character.GetComponentInChildren<TargetInfo>(); }
	}

	private TravelInfo _travelInfo;
	protected TravelInfo travelInfo
	{
		get { return _travelInfo = _travelInfo ?? character.GetComponentInChildren<TravelInfo>(); }
	}

	private AI_I_Pathing _pathing;
	protected AI_I_Pathing pathing
	{
		get { return _pathing = _pathing ?? character.GetComponentInChildren<AI_I_Pathing>(); }
	}

	private AI_A_Travel _travel;
	protected AI_A_Travel travel
	{
		get { return _travel = _travel ?? character.GetComponentInChildren<AI_A_Travel>(); }
	}

	private A_Rotate _focus;
	protected A_Rotate focus
	{
		get { return _focus = _focus ?? character.GetComponentInChildren<A_Rotate>(); }
	}

	public virtual void DrawGizmos()
	{
	}

	private void OnDrawGizmos()
	{
		// The editor calls OnDrawGizmos on every behaviour, so this check keeps inactive ones from
		// drawing.
		if (isActive)
		{
			DrawGizmos();
		}
	}
}
