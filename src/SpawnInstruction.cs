/*
 * Base class for components on a SpawnGroup that adjust each object spawned from it; the default
 * Instruct does nothing.
 */
using UnityEngine;

[RequireComponent(typeof(SpawnGroup))]
public abstract class SpawnInstruction : MonoBehaviour
{
    SpawnGroup _spawngroup;
    protected SpawnGroup spawngroup => _spawngroup ?? (_spawngroup = GetComponent<SpawnGroup>());
    public virtual void Instruct(GameObject spawnee) { }
}
