using UnityEngine;

/// <summary>
/// Owns the player: the one instance of the player prefab, placed where a segment asks.
/// </summary>
public class PlayerSpawner : MonoBehaviour
{
	[SerializeField]
	private GameObject playerPrefab;

	public Transform playerInstance { get; private set; }

	/// <summary>
	/// Makes the instance on first use; every call puts it at the spawn point.
	/// </summary>
	public Transform GetPlayer(Transform spawnPoint)
	{
		if(playerInstance == null)
		{
			playerInstance = ((GameObject)Instantiate(playerPrefab)).transform;
		}
		playerInstance.position = spawnPoint.position;
		playerInstance.rotation = spawnPoint.rotation;
		return playerInstance;
	}
}
