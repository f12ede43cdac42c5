// Scene "player": the level parts and the spawned player; the log tells its movement animation, place and facing,
// the virtual buttons' presses and what the touch displays draw (jobs 3 and 4).
using UnityEngine;

public static class PlayerScene
{
	public static void Build()
	{
		Transform player = PlayerPrefab.Spawn(Vector3.zero);
		global::Build.Add<MovementLog>(player.gameObject);
		foreach(VirtualButton button in Object.FindObjectOfType<InputManager>().GetComponentsInChildren<VirtualButton>())
		{
			string name = button.name;
			button.onButtonDown += () => Debug.Log(name + " down");
			button.onButtonUp += () => Debug.Log(name + " up");
		}
	}
}

/// <summary>Logs the player's movement animation when it changes, its place and facing once a second, the GUI drawn when it changes, and the sounds played.</summary>
public class MovementLog : MonoBehaviour
{
	private CharacterMovementAnimation.SpeedType last = CharacterMovementAnimation.SpeedType.none;
	private string drawn = "";
	private int sounds = AudioPlayer.blasts.Count;

	private void LateUpdate()
	{
		CharacterMovementAnimation.SpeedType speed = GetComponent<CharacterMovementAnimation>().currentAnimation;
		if(speed != last || Time.frameCount % 30 == 0) Debug.Log("player " + speed + " at " + transform.position + " facing " + transform.forward);
		last = speed;
		string now = string.Join("; ", Host.guiDrawn);
		if(now != drawn) Debug.Log("drawn: " + now);
		drawn = now;
		for(; sounds < AudioPlayer.blasts.Count; sounds++) Debug.Log("sound " + AudioPlayer.blasts[sounds].Key.name + " at " + AudioPlayer.blasts[sounds].Value);
	}
}
