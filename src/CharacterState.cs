/*
 * Base class for character states that finds the CharacterRoot among the parents on first use; if
 * none is found, the search runs again on each access.
 */
using SpaghettiMachine;
using UnityEngine;

public abstract class CharacterState : State
{
	private CharacterRoot _character;
	
	protected CharacterRoot character
	{
		get
		{
			if (_character == null)
			{
				_character = transform.GetComponentInParents<CharacterRoot>();
			}
			
			return _character;
		}
	}
}
