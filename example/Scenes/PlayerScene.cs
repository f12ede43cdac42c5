// Scene "player": the level parts and the spawned player (jobs 3 and 4). The log tells the player's movement animation,
// the virtual buttons' presses, what the touch displays draw and the sounds played; the status line its place and facing.
using UnityEngine;

public static class PlayerScene
{
	public static void Build()
	{
		Transform player = PlayerPrefab.Spawn(Vector3.zero);
		foreach(VirtualButton button in Object.FindObjectOfType<InputManager>().GetComponentsInChildren<VirtualButton>())
		{
			string name = button.name;
			button.onButtonDown += () => Debug.Log(name + " down");
			button.onButtonUp += () => Debug.Log(name + " up");
		}
		Status.scene = () => "player at " + player.position + " facing " + player.forward;
		Status.Watch("player", () => player.GetComponent<CharacterMovementAnimation>().currentAnimation + " facing " + player.forward);
		Status.Watch("drawn", () => string.Join("; ", Host.guiDrawn));
		WatchSounds();
	}

	/// <summary>Logs each sound played from now on, numbered.</summary>
	public static void WatchSounds()
	{
		int start = AudioPlayer.blasts.Count;
		Status.Watch("sound", () => AudioPlayer.blasts.Count == start ? "none" : "#" + (AudioPlayer.blasts.Count - start) + " " + AudioPlayer.blasts[AudioPlayer.blasts.Count - 1].Key.name
			+ " at " + AudioPlayer.blasts[AudioPlayer.blasts.Count - 1].Value);
	}
}
