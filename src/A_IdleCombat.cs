using UnityEngine;

/// <summary>
/// The combat idle: plays only an idle sound, at most once per sound interval.
/// </summary>
public class A_IdleCombat : AnimatedAction
{
	[SerializeField]
	private string idleSound = "idle";

	[SerializeField]
	private float soundInterval = 3f;

	private Timer soundTimer;

	private CharacterSoundEffects _soundEffects;
	private CharacterSoundEffects soundEffects
	{
		get { return _soundEffects = _soundEffects ?? character.GetComponentInChildren<CharacterSoundEffects>(); }
	}

	public void Act()
	{
		if (soundTimer.expired)
		{
			soundEffects.PlaySoundEffect(idleSound);
			soundTimer = new Timer(soundInterval);
		}
	}
}
