using SpaghettiMachine;
using UnityEngine;

/// <summary>
/// Turns the Attack3 input into the rage attack on the best target, while rage allows it.
/// </summary>
public class BM_RageAttack : CharacterState, IState
{
	[SerializeField]
	private AttackControl attackControl;

	[SerializeField]
	private PlayerTargetFinding targetFinding;

	[SerializeField]
	private Rage rage;

	[SerializeField]
	private A_RageAttack rageAttack;

	private Combatant target;

	public bool IsValid()
	{
		if (rageAttack.isBusy)
		{
			return true;
		}

		if (attackControl.input != AttackInput.Attack3)
		{
			return false;
		}

		target = targetFinding.bestTarget;
		return rage.Request(target);
	}

	protected override void OnActivate()
	{
		base.OnActivate();
		rageAttack.Act(target);
	}

	public void Run()
	{
	}
}
