using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays a character's sound effects by name at its place, each from its shuffled set; a name without a set plays
/// nothing, and after a death sound the character stays silent.
/// </summary>
public class CharacterSoundEffects : MonoBehaviour
{
	[System.Serializable]
	public class SoundEffect
	{
		public string name;
		public CharacterSoundSet sounds = new CharacterSoundSet();
	}

	[SerializeField]
	private List<SoundEffect> soundEffects = new List<SoundEffect>();

	private bool silenced;

	public void PlaySoundEffect(string soundName)
	{
		PlaySoundEffect(soundName, false);
	}

	public void PlaySoundEffect(string soundName, bool isDeath)
	{
		SoundEffect effect = soundEffects.Find(e => e.name == soundName);
		if (silenced || effect == null)
		{
			return;
		}
		silenced = isDeath;
		AudioPlayer.Blast(effect.sounds.PickRandom(), transform.position);
	}
}
