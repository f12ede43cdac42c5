/*
 * SpawnPoint is a value copy of a transform's pose. SpawnSet describes one spawn entry: prefab,
 * instance count, group, and delay between spawns.
 */
using UnityEngine;

public struct SpawnPoint
{
	public Vector3 position;
	public Quaternion rotation;
	public SpawnPoint(Transform t)
	{
		position = t.position;
		rotation = t.rotation;
    }
}

[System.Serializable]
public class SpawnSet
{
	public GameObject prefab;
	public int instancesPerSpawn;
    [SerializeField] float waitBetweenSpawns = 0.2f;
    public float WaitBetweenSpawns
    {
        get
        {
            // A delay below 0.2 seconds is raised to 0.2 and written back, so 0.05 becomes 0.2.
            float realWait = Mathf.Max(0.2f, waitBetweenSpawns);
            waitBetweenSpawns = realWait;
            return realWait;
        }
    }
	public SpawnGroup spawnGroup;
}
