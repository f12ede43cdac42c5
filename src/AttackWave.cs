using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One wave of enemies: spawns every SpawnSet, tracks the spawned Combatants and fires
/// OnWaveFinished once when few enough remain or the timeout passes.
/// </summary>
[System.Serializable]
public class AttackWave
{
    [SerializeField] string elementName;
    public SpawnGroup spawnGroup;
    public List<SpawnSet> spawnSets = new List<SpawnSet>();
    public float spawnDelay;
    public int finishWhenLessOrEqual = 0;
    public float finishAfterSecs = -1;

    public System.Action OnWaveFinished = () => { };
    public System.Action<GameObject> OnSpawned = a => { };
    public Action OnMemberDied = () => { };

    /// <summary>
    /// -1 marks "not yet computed"; the sum is cached, so edits to spawnSets after the first read
    /// are not reflected.
    /// </summary>
    int _totalSpawns = -1;
    public int TotalSpawns
    {
        get
        {
            if (_totalSpawns == -1)
            {
                _totalSpawns = 0;
                foreach (SpawnSet set in spawnSets)
                {
                    _totalSpawns += set.instancesPerSpawn;
                }
            }
            return _totalSpawns;
        }
    }

    static int spawnCount;
    FlockCreator _flock;
    FlockCreator flock => _flock ?? (_flock = GameObject.FindWithTag("FlockManager")?.GetComponentInChildren<FlockCreator>());
    List<Combatant> members = new List<Combatant>();
    bool finished;
    bool spawning;

    /// <summary>
    /// Only deaths of this wave's own members count; the finish check runs before OnMemberDied so
    /// listeners see the wave already finished. Deaths while members are still spawning never finish
    /// it, and once all spawned members are gone the wave stops listening.
    /// </summary>
    void OnSomeoneDied(DeathEvent deathEvent)
    {
        DamageInfo damageInfo = deathEvent.damageInfo;
        Combatant victim = damageInfo.victim;
        if (members.Contains(victim))
        {
            members.Remove(victim);
            // With the default 0 the wave finishes when the last member dies; with 2 it finishes
            // as soon as only two remain.
            if (!spawning && members.Count <= finishWhenLessOrEqual)
            {
                FinishWave();
            }
            OnMemberDied();
            if (!spawning && members.Count == 0)
            {
                GameEvents.Unsubscribe<DeathEvent>(OnSomeoneDied);
            }
        }
    }

    /// <summary>
    /// Spawning is separate (DoSpawn); this only resets the wave (so it can run again), subscribes
    /// to deaths and starts the optional timeout, which is skipped when finishAfterSecs is zero or
    /// negative.
    /// </summary>
    public void StartWave()
    {
        finished = false;
        members.Clear();
        GameEvents.Subscribe<DeathEvent>(OnSomeoneDied);
        if (finishAfterSecs > 0)
        {
            PerSceneCoroutines.Run(CompleteOnTimeout(finishAfterSecs));
        }
    }

    /// <summary>
    /// Guarded so the death path, the timeout and the end of Spawn can all call this while
    /// OnWaveFinished fires at most once.
    /// </summary>
    void FinishWave()
    {
        if (finished)
        {
            return;
        }
        finished = true;
        OnWaveFinished();
    }

    IEnumerator CompleteOnTimeout(float duration)
    {
        Timer t = new Timer(duration);
        while (t)
        {
            yield return null;
        }
        FinishWave();
    }

    public void DoSpawn()
    {
        PerSceneCoroutines.Run(Spawn());
    }

    public void RemoveRemaining()
    {
        GameEvents.Unsubscribe<DeathEvent>(OnSomeoneDied);
        foreach (Combatant c in members)
        {
            if (c)
            {
                GameObject.Destroy(c.gameObject);
            }
        }
    }

    /// <summary>
    /// Points are reserved for every set before anything is instantiated, so sets sharing a group
    /// draw from one pool and never get the same point twice.
    /// </summary>
    IEnumerator Spawn()
    {
        int total = TotalSpawns;
        spawning = true;
        Dictionary<SpawnGroup, List<SpawnPoint>> pointsPerSpawnGroup = new Dictionary<SpawnGroup, List<SpawnPoint>>();
        foreach (SpawnSet spawnSet in spawnSets)
        {
            // A set without its own group falls back to the wave's group; this writes into the
            // serialized SpawnSet.
            if (spawnSet.spawnGroup == null)
            {
                spawnSet.spawnGroup = this.spawnGroup;
            }
            if (!pointsPerSpawnGroup.ContainsKey(spawnSet.spawnGroup))
            {
                pointsPerSpawnGroup.Add(spawnSet.spawnGroup, spawnSet.spawnGroup.GetSpawnPoints(spawnSet.instancesPerSpawn, spawnSet.spawnGroup.IsOutsideFrustum));
            }
            else
            {
                pointsPerSpawnGroup[spawnSet.spawnGroup].AddRange(
                    spawnSet.spawnGroup.GetSpawnPoints(spawnSet.instancesPerSpawn, spawnSet.spawnGroup.IsOutsideFrustum));
            }
        }
        foreach (SpawnSet sp in spawnSets)
        {
            for (int i = 0; i < sp.instancesPerSpawn; i++)
            {
                SpawnGroup mySpawnGroup = sp.spawnGroup;
                // Each pick removes the point, so a group must yield at least as many points as
                // the sets using it request.
                SpawnPoint freePos = Collections.PickRandomAndRemove(pointsPerSpawnGroup[mySpawnGroup]);
                GameObject go = (GameObject)GameObject.Instantiate(sp.prefab, freePos.position, freePos.rotation);
                go.name = string.Format("{0} {1}", go.name, spawnCount++);
                OnSpawned(go);
                SpawnInstruction[] spawnInstructions = mySpawnGroup.GetComponentsInChildren<SpawnInstruction>();
                foreach (SpawnInstruction instruction in spawnInstructions)
                {
                    instruction.Instruct(go);
                }
                if (flock != null)
                {
                    flock.AddToFlock(go);
                }
                // The Combatant is looked up in children; a prefab without one adds a null member
                // that no death will remove.
                members.Add(go.GetComponentInChildren<Combatant>());
                yield return new WaitForSeconds(sp.WaitBetweenSpawns);
            }
        }
        // Covers waves whose member count is at or below the threshold once spawning ends, such as
        // finishWhenLessOrEqual at or above the total, or members killed while others still spawned.
        spawning = false;
        if (members.Count <= finishWhenLessOrEqual)
        {
            FinishWave();
        }
    }
}
