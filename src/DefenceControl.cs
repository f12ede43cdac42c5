/*
 * Holds a defence input for one frame: each SetInput restarts the reset coroutine, so calling it
 * every frame keeps the value, and when the calls stop it returns to None in the next frame.
 */
using System.Collections;
using UnityEngine;

public class DefenceControl : MonoBehaviour
{
	private DefenceInput _combatInput = DefenceInput.None;
	public DefenceInput input
	{
		get { return _combatInput; }
		private set { _combatInput = value; }
	}
	
	public void SetInput(DefenceInput input)
	{
		this.input = input;
		StopCoroutine("WaitAndReset");
		StartCoroutine("WaitAndReset");
	}
	
	private IEnumerator WaitAndReset()
	{
		yield return null;
		input = DefenceInput.None;
	}
}
