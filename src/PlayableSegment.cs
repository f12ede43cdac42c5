using UnityEngine;

/// <summary>
/// A level segment the player plays in; the spawner is the one tagged "PlayerSpawner".
/// </summary>
public class PlayableSegment : InterfaceScreen, ILevelFlowSegment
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
