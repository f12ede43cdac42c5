/*
 * A spawn instruction that gives each spawnee's first SpawnInfo on it or its children the
 * configured spawn method; spawnees without one are skipped.
 */
using UnityEngine;

public class SetSpawnMethod : SpawnInstruction
{
    public SpawnInfo.SpawnMethod spawnMethod;

    public override void Instruct(GameObject spawnee)
    {
        base.Instruct(spawnee);
        SpawnInfo si = spawnee.GetComponentInChildren<SpawnInfo>();
        if (si != null)
        {
            
            si.SetMethod(spawnMethod);
        }
    }
}
