/*
 * At Start, spawns a fixed number of prefabs at the referenced group's points with no conditions.
 * Each spawnee is added to the flock and passed to every spawn instruction under the group.
 */
using UnityEngine;

public class TestSpawnGroup : MonoBehaviour
{
    [SerializeField]
    SpawnGroup spawnGroup;
    [SerializeField]
    GameObject prefabToSpawn;
    [SerializeField]
    FlockCreator flock;
    [SerializeField]
    int numberToSpawn;
    // Use this for initialization
    void Start()
    {
        // A count of zero makes this call return null.
        var spawnPoints = spawnGroup.GetSpawnPoints(numberToSpawn);
        foreach (var s in spawnPoints)
        {
            GameObject spawnee = (GameObject)Instantiate(prefabToSpawn, s.position, s.rotation);
            flock.AddToFlock(spawnee);
            var instructions = spawnGroup.GetComponentsInChildren<SpawnInstruction>();
            foreach (var i in instructions)
            {
                i.Instruct(spawnee);
            }
        }
    }
}
