using UnityEngine;

using System.Collections.Generic;
using System.Collections;

/// <summary>
/// A specialised AttackWaveSegment to allow for lank numbers of minion attack waves 
/// plus a boss combatant, with a number of waves after the boss is defeated. This
/// allows for much flexibility in the boss battle.
/// </summary>
public class BossAttackWaveSegment : AttackWaveSegment
{
	#region Variables
	[SerializeField]
	private AttackWave boss;

	[SerializeField]
	private List<AttackWave> supportWaves;
	
	[SerializeField]
	protected float completionDelay;
	
	[SerializeField]
	private bool clearRemainingCombatantsOnFinish;
	
	private HashSet<AttackWave> _spawnedWaves;
	
	private System.Action unsubscribeCurrentWave = () => {};
	#endregion
	
	#region Properties
	protected HashSet<AttackWave> spawnedWaves 
	{
		get
		{
			if(_spawnedWaves == null)
			{
				_spawnedWaves = new HashSet<AttackWave>();
			}
			return _spawnedWaves;
		}
	}
	#endregion
	
	#region Overridden API
	protected override void Activate ()
	{
		base.Activate();
		StartCoroutine ("Execute");
	}
	#endregion
	
	#region Private
	
	/// <summary>
	/// Support waves run alongside the boss, and stop once the boss wave finishes even if some were
	/// never spawned.
	/// </summary>
	private IEnumerator Execute ()
	{
		StartCoroutine ("DoSpawnWaves", supportWaves);
		yield return SpawnBoss (boss);
		StopCoroutine ("DoSpawnWaves");
		// The stopped coroutine never reaches its own unsubscribe.
		unsubscribeCurrentWave ();
		
		// The "Next" event is sent only after the delay, so the flow waits after the boss is
		// beaten.
		yield return new WaitForSeconds(completionDelay);
		
		SendEvent("Next", true);
	}
	
	/// <summary>
	/// Start spawning waves
	/// </summary>
	/// <returns>The Unity Coroutine</returns>
	protected Coroutine SpawnWaves (List<AttackWave> wavesToSpawn)
	{
		return StartCoroutine(DoSpawnWaves(wavesToSpawn));
	}
	
	/// <summary>
	/// Start spawning a boss.
	/// </summary>
	/// <returns>The Unity Coroutine</returns>
	protected Coroutine SpawnBoss (AttackWave bossToSpawn)
	{
		return StartCoroutine(DoSpawnBoss(boss));
	}
	
	/// <summary>
	/// Subscribing before StartWave makes sure a finish raised during the wave is never missed.
	/// </summary>
	private IEnumerator DoSpawnBoss(AttackWave boss)
	{
		bool busy = true;
		System.Action OnFinished = () => {busy = false;};
		boss.OnWaveFinished += OnFinished;
		
		spawnedWaves.Add(boss);
		
		boss.StartWave ();
		yield return new WaitForSeconds(boss.spawnDelay);
		
		boss.DoSpawn ();
		
		// Wait for the wave to finish
		while (busy)
		{
			yield return null;
		}
		
		boss.OnWaveFinished -= OnFinished;
	}
	
	/// <summary>
	/// Waves run one at a time in list order; the next begins only after the current one reports
	/// finished, and disabling the component ends the loop before the next wave.
	/// </summary>
	private IEnumerator DoSpawnWaves (List<AttackWave> wavesToSpawn)
	{
		int index = 0;
		while (index < wavesToSpawn.Count && enabled)
		{
			bool busy = true;
			AttackWave current = wavesToSpawn[index];
			
			System.Action OnFinished = () => {busy = false;};
			current.OnWaveFinished += OnFinished;
			unsubscribeCurrentWave = () => {current.OnWaveFinished -= OnFinished;};
			
			spawnedWaves.Add(current);
			
			current.StartWave ();
			yield return new WaitForSeconds(current.spawnDelay);
			
			current.DoSpawn ();
			
			// Wait for the wave to finish
			while (busy)
			{
				yield return null;
			}
			current.OnWaveFinished -= OnFinished;
			
			index++;
		}
	}
	
	/// <summary>
	/// Covers every wave that was started, including those that have finished.
	/// </summary>
	protected void ClearWaves ()
	{
		foreach (AttackWave wave in spawnedWaves)
		{
			wave.RemoveRemaining ();
		}
	}

	protected override void Deactivate ()
	{
		// Clearing has to happen before base.Deactivate runs.
		if (clearRemainingCombatantsOnFinish)
		{
			ClearWaves ();
		}
		
		base.Deactivate ();
	}
	#endregion
}
