/*
 * Idle state that is always valid and does nothing when run; its IState members forward to the
 * inherited CharacterState ones.
 */
using UnityEngine;
using SpaghettiMachine;

public class AI_Idle : CharacterState, IState
{
	public bool IsValid()
	{
		return true;
	}

	public void Run()
	{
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
