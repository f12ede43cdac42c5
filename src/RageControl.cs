/*
 * Holds a rage attack input briefly: SetInput stores it and restarts a coroutine that resets it to
 * None one frame later, so only the reset from the latest call runs.
 */
using System.Collections;
using UnityEngine;

public class RageControl : MonoBehaviour
{
	private AttackInput _combatInput = AttackInput.None;
	public AttackInput input
	{
		get { return _combatInput; }
		private set { _combatInput = value; }
	}
	
	public void SetInput(AttackInput input)
	{
		this.input = input;
		StopCoroutine("WaitAndReset");
		StartCoroutine("WaitAndReset");
	}
	
	private IEnumerator WaitAndReset()
	{
		yield return null;
		input = AttackInput.None;
	}
}
