/*
 * A spawn instruction that gives each spawnee's first SpawnInfo the world position of a configured
 * target area as its spawn target.
 */
using UnityEngine;

public class SetSpawnTarget : SpawnInstruction
{
    [SerializeField]
    Transform targetArea;

	[SerializeField]
	public override void Instruct(GameObject spawnee)
	{
		base.Instruct(spawnee);
		SpawnInfo si = spawnee.GetComponentInChildren<SpawnInfo>();
		if (si != null)
		{
            si.SetSpawnTarget(targetArea.position);
        }
	}
}
