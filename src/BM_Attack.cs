using SLinq;
using SpaghettiMachine;
using UnityEngine;

/// <summary>
/// Turns the attack control's input into its attack manager's attack (Attack1 the chained attacks, Attack2 the
/// shield bash); valid from the press until the attack has played. A press while another of the character's attacks
/// plays is ignored, as a press of its own is, so no clip is cut before its weapon turns unlethal.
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
		return attackManager.attackAction.isBusy
			|| (attackControl.input == attackInput && !character.GetComponentsInChildren<A_Attack_Managed>().Where(a => a.isBusy).Any());
	}

	public void Run()
	{
		if (attackControl.input == attackInput && !attackManager.attackAction.isBusy)
		{
			attackManager.attackAction.Act();
		}
	}
}
