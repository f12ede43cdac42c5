using UnityEngine;

/// <summary>
/// A level segment the player plays in, so an in-game screen; the spawner is the one tagged "PlayerSpawner".
/// </summary>
public class PlayableSegment : GameScreen, ILevelFlowSegment
{
	protected Transform player;

	private PlayerSpawner _playerSpawner;
	protected PlayerSpawner playerSpawner
	{
		get
		{
			if(_playerSpawner == null)
			{
				_playerSpawner = Hierarchy.GetComponentWithTag<PlayerSpawner>("PlayerSpawner");
			}
			return _playerSpawner;
		}
	}
}
