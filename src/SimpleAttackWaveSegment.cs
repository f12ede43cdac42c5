using UnityEngine;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Collections;

public class SimpleAttackWaveSegment : AttackWaveSegment 
{
	#region Variables
	
	
	[SerializeField]
	private List<AttackWave> waves;
	
	[SerializeField]
	protected float completionDelay;
	
	private ReadOnlyCollection<AttackWave> _waves;
	
	[SerializeField]
	private bool clearRemainingCombatantsOnFinish;

	[SerializeField]
	private bool killStragglersToComplete = true;

	[SerializeField]
	private float maxTimePerStraggler = -1f;

	[SerializeField]
	private bool toggleToArcheryHUD;

	[SerializeField]
	private bool hideMouseInThisPhase;
	
	private HashSet<AttackWave> _spawnedWaves;
	
	
	private int totalSpawns;
	private int currentlyActive;
	
	private System.Action onMemberDied = () => {};
	#endregion
	
	#region Properties
	public ReadOnlyCollection<AttackWave> Waves
	{
		get
		{
			if (_waves == null)
			{
				_waves = new ReadOnlyCollection<AttackWave>(waves);
			}
			return _waves;
		}
	}
	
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
		
		// Counts every spawn planned across the waves; each death lowers it, so zero means
		// everything spawned was killed.
		totalSpawns = 0;
		
		foreach (AttackWave wave in waves)
		{
			totalSpawns += wave.TotalSpawns;
			// These handlers are added on each activation and never removed, so repeated
			// activations subscribe again.
			wave.OnMemberDied += () => 
			{
				onMemberDied();
				currentlyActive--;
			};
			wave.OnSpawned += (GameObject go) => 
			{
				currentlyActive++;
			};
		}
		
		if (hideMouseInThisPhase)
		{
			GameEvents.Invoke<MouseVisibilityRequest>(new MouseVisibilityRequest(MouseVisibilityRequest.Type.HIDE, this));
		}
		
		// Added after the wave handlers, so a death reaches this through onMemberDied.
		onMemberDied += () => 
		{
			totalSpawns--;
		};

		if (toggleToArcheryHUD)
		{
			ControlSelector selector = Hierarchy.GetComponentWithTag<ControlSelector>("HUDManager");
			selector.type = ControlSelector.ControlType.ARCHERY;
		}
		
		StartCoroutine ("Execute");
	}
	
	/// <summary>
	/// Each yield waits for the previous step, so stragglers are waited on only after all waves are
	/// done.
	/// </summary>
	protected IEnumerator Execute ()
	{
		yield return SpawnWaves (waves);

		if (killStragglersToComplete)
		{
			yield return StartCoroutine(WaitForStragglers());

			// Anything still alive after the straggler wait is removed.
			if (totalSpawns > 0)
			{
				ClearWaves ();
			}
		}

		// If we don't have to kill the stragglers to complete, or there are no stragglers left, we can wait
		// a little bit of time to short-circuit the end.
		if (totalSpawns == 0)
		{
			yield return new WaitForSeconds(completionDelay);
		}
		
		SendEvent("Next", true);
	}

	protected IEnumerator WaitForStragglers ()
	{
		// While we are waiting for stragglers, we allow the stragglers to stop us after some time. 
		// The AttackWave in "Training" is the reason for this code. In it you can just not kill more than
		// the number of guys on screen, which is quite annoying.
		float straggleTime = maxTimePerStraggler;
		// A value of zero or less means no time limit in practice: 1000 seconds per kill.
		if (maxTimePerStraggler <= 0.0f)
		{
			straggleTime = 1000.0f;
		}

		Timer straggleTimer = new Timer(straggleTime);
		int stragglers = totalSpawns;

		System.Action ResetTimer = () => 
		{
			stragglers--;
			// Every kill restarts the timer, so the limit applies to the gap between kills and not
			// to the whole wait.
			straggleTimer = new Timer(straggleTime);
		};
		onMemberDied += ResetTimer;
		
		// Ends when the number of kills reaches totalSpawns at the start of the wait, or when no
		// kill happens in time.
		while (stragglers > 0 && !straggleTimer.expired)
		{
			yield return null;
		}
		onMemberDied -= ResetTimer;
	}

	/// <summary>
	/// Start spawning waves
	/// </summary>
	/// <returns>The Unity Coroutine</returns>
	protected Coroutine SpawnWaves (List<AttackWave> wavesToSpawn)
	{
		return StartCoroutine(DoSpawnWaves(wavesToSpawn));
	}
	
	protected virtual IEnumerator DoSpawnWaves (List<AttackWave> wavesToSpawn)
	{
		int index = 0;
		while (index < wavesToSpawn.Count && enabled)
		{
			bool busy = true;
			AttackWave current = wavesToSpawn[index];
			
			System.Action OnFinished = () => {busy = false;};
			current.OnWaveFinished += OnFinished;
			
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
	
	protected void ClearWaves ()
	{
		foreach (AttackWave wave in spawnedWaves)
		{
			wave.RemoveRemaining ();
		}
	}
	
	protected override void Deactivate ()
	{
		if (clearRemainingCombatantsOnFinish)
		{
			ClearWaves ();
		}
		
		if (hideMouseInThisPhase)
		{
			GameEvents.Invoke<MouseVisibilityRequest>(new MouseVisibilityRequest(MouseVisibilityRequest.Type.UNHIDE, this));
		}
		
		base.Deactivate ();
	}
	#endregion
}
