// Scene "player": the level parts, the spawned player and a follower that CharacterMoverTransform moves (jobs 3 and 4). The log
// tells the player's movement animation, the virtual buttons' presses, what the touch displays draw, the sounds played and
// the follower's place; the status line the player's place and facing.
using UnityEngine;
using B = Build;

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

		// The follower heads for the player while the player is farther than 6 m; its transform, not a controller, is moved.
		GameObject follower = B.Object("Follower", null, new Vector3(2f, 0f, 2f));
		follower.AddComponent<CharacterRoot>();
		B.Add<CharacterMoverTransform>(follower, "navigationEntity", follower.AddComponent<NavigationEntity>());
		OrderExecution order = new OrderExecution();
		order.behaviours.Add(B.Add<AI_B_MoveInDirection>(follower, "moveAction", B.Add<A_MoveInDirection>(follower, "moveSpeed", 3f), "target", player, "minRange", 6f));
		B.Add<AI_StatePrioritizer>(follower, "order", order);
		Status.Watch("follower", () => Status.XZ(follower.transform.position));
	}

	/// <summary>Logs each sound played from now on, numbered.</summary>
	public static void WatchSounds()
	{
		int start = AudioPlayer.blasts.Count;
		Status.Watch("sound", () => AudioPlayer.blasts.Count == start ? "none" : "#" + (AudioPlayer.blasts.Count - start) + " " + AudioPlayer.blasts[AudioPlayer.blasts.Count - 1].Key.name
			+ " at " + AudioPlayer.blasts[AudioPlayer.blasts.Count - 1].Value);
	}
}
