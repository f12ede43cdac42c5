using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's rage attack: one of its special moves on the target, which dies when the move ends.
/// </summary>
public class A_RageAttack : AnimatedAction
{
	/// <summary>
	/// The animation of each special move, in the order of Rage.RageAttackType.
	/// </summary>
	[SerializeField]
	private List<string> specialMoves = new List<string>();

	[SerializeField]
	private Rage rage;

	/// <summary>
	/// The number of special moves.
	/// </summary>
	public int RageAttackCount
	{
		get { return specialMoves.Count; }
	}

	/// <summary>
	/// The special move to use while ForceRageEnabled is set.
	/// </summary>
	public int ForceRageIndex { get; set; }

	public bool ForceRageEnabled { get; set; }

	public bool isBusy { get; private set; }

	public void Act(Combatant target)
	{
		isBusy = true;
		StartCoroutine(DoRageAttack(target));
	}

	/// <summary>
	/// Without a forced move one is picked at random; the weapon's hit becomes an instant kill.
	/// </summary>
	private IEnumerator DoRageAttack(Combatant target)
	{
		int index = ForceRageEnabled ? ForceRageIndex : Random.Range(0, specialMoves.Count);
		DamageInfo damageInfo = character.GetComponentInChildren<Weapon>().damageInfo;
		damageInfo.instantKill = true;

		rage.Activate(target, (Rage.RageAttackType)index, damageInfo);
		animator.CrossFade(specialMoves[index]);
		while (animator.IsPlaying(specialMoves[index]))
		{
			yield return null;
		}

		target.SendMessage("RageDie", SendMessageOptions.DontRequireReceiver);
		target.GetComponent<CharacterEvents>().OnReceivedDamage(damageInfo);
		rage.Deactivate();
		isBusy = false;
	}
}
