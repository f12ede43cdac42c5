using UnityEngine;

/// <summary>
/// Plays a character's sound effects by name.
/// </summary>
public class CharacterSoundEffects : MonoBehaviour
{
	public void PlaySoundEffect(string soundName)
	{
		PlaySoundEffect(soundName, false);
	}

	public void PlaySoundEffect(string soundName, bool isDeath)
	{
		throw new System.NotImplementedException();
	}
}
