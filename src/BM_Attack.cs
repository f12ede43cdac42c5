using SpaghettiMachine;
using UnityEngine;

/// <summary>
/// Turns the attack control's input into its attack manager's attack (Attack1 the chained attacks, Attack2 the
/// shield bash); valid from the press until the attack has played.
/// </summary>
public class BM_Attack : CharacterState, IState
{
	[SerializeField]
	private AttackControl attackControl;

	[SerializeField]
	private AttackInput attackInput = AttackInput.Attack1;

	[SerializeField]
	private PlayerAttackManager attackManager;

	public bool IsValid()
	{
		return attackControl.input == attackInput || attackManager.attackAction.isBusy;
	}

	public void Run()
	{
		if (attackControl.input == attackInput && !attackManager.attackAction.isBusy)
		{
			attackManager.attackAction.Act();
		}
	}
}
