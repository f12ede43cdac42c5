using SpaghettiMachine;
using UnityEngine;

/// <summary>
/// Holds the shield up while the defence control asks to block, and lowers it when left.
/// </summary>
public class BM_Block : CharacterState, IState
{
	[SerializeField]
	private DefenceControl defenceControl;

	[SerializeField]
	private A_Block blockAction;

	public bool IsValid()
	{
		return defenceControl.input == DefenceInput.Block;
	}

	public void Run()
	{
		blockAction.Act(defenceControl.input);
	}

	protected override void OnDeactivate()
	{
		base.OnDeactivate();
		blockAction.Act(DefenceInput.None);
	}
}
