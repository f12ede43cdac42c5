/*
 * Lets character actions reach the CharacterRoot found among their parents and, through it, the
 * transform, NavigationEntity and Animation in that character's children, each looked up on first
 * use and then cached.
 */
using UnityEngine;

/// <summary>
/// Base of the character actions: gives them the character's transform, NavigationEntity and Animation.
/// </summary>
public abstract class AnimatedAction : MonoBehaviour
{
	private CharacterRoot _character;
	protected CharacterRoot character
	{
		get { return _character = _character ?? transform.GetComponentInParents<CharacterRoot>(); }
	}

	protected Transform trans
	{
		get { return character.trans; }
	}

	private NavigationEntity _navigationEntity;
	protected NavigationEntity navigationEntity
	{
		get { return _navigationEntity = _navigationEntity ?? character.GetComponentInChildren<NavigationEntity>(); }
	}

	private Animation _animator;
	protected Animation animator
	{
		get
		{
			// The Animation is looked up again whenever the cached one is null.
			if (_animator == null)
			{
				_animator = character.GetComponentInChildren<Animation>();
			}
			return _animator;
		}
	}
}
