using UnityEngine;

/// <summary>
/// Owns the player: the one instance of the player prefab, placed where a segment asks. A spawn at a
/// checkpoint drops the instance, so the checkpoint's segment spawns a new player.
/// </summary>
public class PlayerSpawner : MonoBehaviour
{
	[SerializeField]
	private GameObject playerPrefab;

	public Transform playerInstance { get; private set; }

	private void OnEnable()
	{
		GameEvents.Subscribe<CheckPointSpawnEvent>(OnCheckPointSpawn);
	}

	private void OnDisable()
	{
		GameEvents.Unsubscribe<CheckPointSpawnEvent>(OnCheckPointSpawn);
	}

	private void OnCheckPointSpawn(CheckPointSpawnEvent e)
	{
		if(playerInstance != null)
		{
			Destroy(playerInstance.gameObject);
			playerInstance = null;
		}
	}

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
