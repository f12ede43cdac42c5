using UnityEngine;

public abstract class AttackWaveSegment : PlayableSegment
{
	#region Variables
	[SerializeField]
	protected Transform desiredPosition;

	[SerializeField]
	protected bool onlyForRespawn;
	#endregion
	
	#region Overridden API
	/// <summary>
	/// Sets player in every branch; a respawn-only segment reuses an existing player instead of
	/// asking the spawner for one.
	/// </summary>
	protected override void Activate ()
	{
		base.Activate();
		if(onlyForRespawn)
		{
			// We did not spawn the player, because it already exists. 
			if(playerSpawner.playerInstance != null)
			{
				player = playerSpawner.playerInstance;
			}
			// The player does not exist yet, but it should not be spawned. This AttackWaveSegment only serves as a place 
			// for the player to respawn. To accomplish this, it should find the last player spawner that the CheckPointSpawnerController points
			// to. 
			else
			{
				player = playerSpawner.GetPlayer(desiredPosition);
			}
		}
		else
		{
			// This AttackWaveSegment is required to spawn a player, because it is a part of the main progression
			// we have come here to play. 
			player = playerSpawner.GetPlayer(desiredPosition);
		}
	}

	#endregion
}
