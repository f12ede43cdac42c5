/*
 * Walking state that is valid while a travel direction is set or the walk action is still busy.
 * Each Run walks along the travel direction and turns toward the FacingControl facing.
 */
using SpaghettiMachine;
using UnityEngine;

public class BM_Walk : CharacterState, IState
{
	protected A_Walk _walkAction;
	
	protected A_Walk walkAction
	{
		get
		{
			// The walk and rotate actions are found among the character's children on first use
			// and then cached.
			return _walkAction = _walkAction ?? character.GetComponentInChildren<A_Walk>();
		}
	}
	
	protected A_Rotate _rotateAction;
	
	protected A_Rotate rotateAction
	{
		get
		{
			return _rotateAction = _rotateAction ?? character.GetComponentInChildren<A_Rotate>();
		}
	}

	public TravelControl travelControl;
	public FacingControl rotationControl;
	
	public bool IsValid()
	{
		if (travelControl.travelDirection != Vector3.zero || walkAction.isBusy)
		{
			return true;
		}
		
		return false;
	}
	
	protected override void OnActivate()
	{
		base.OnActivate();
	}

	protected override void OnDeactivate()
	{
		base.OnDeactivate();
	}
	
	public void Run()
	{
		walkAction.Walk(travelControl.travelDirection);
		rotateAction.LookAlong(rotationControl.facing, false);
	}

	void IState.Activate()
	{
		Activate();
	}

	void IState.Deactivate()
	{
		Deactivate();
	}

	bool IState.isActive
	{
		get
		{
			return isActive;
		}
	}
}
