/*
 * Ramps up the move speed of enemies spawned by a sibling SimpleAttackWaveSegment. Each spawn's
 * share of the total planned spawns is passed through speedCurve, and the result blends from
 * initialSpeed to finalSpeed.
 */
using UnityEngine;

public class MakeEnemiesFasterWithEverySpawn : MonoBehaviour
{
	[SerializeField]
	private float initialSpeed = 2.0f;

	[SerializeField]
	private float finalSpeed = 4.0f;

	[SerializeField]
	private AnimationCurve speedCurve;

	private SimpleAttackWaveSegment _attackWaveSegment;
	
	private int totalGuys;
	private int guysSpawned;

	private SimpleAttackWaveSegment attackWaveSegment
	{
		get
		{
			if (_attackWaveSegment == null)
			{
				_attackWaveSegment = GetComponent<SimpleAttackWaveSegment>();
			}
			return _attackWaveSegment;
		}
	}

	private void OnEnable ()
	{
		attackWaveSegment.onActivated += OnSegmentActivated;
	}

	private void OnDisable ()
	{
		attackWaveSegment.onActivated -= OnSegmentActivated;
	}

	/// <summary>
	/// Each activation counts the waves' spawns afresh and starts the ramp again; OnSpawned is
	/// subscribed once however often the segment is activated.
	/// </summary>
	private void OnSegmentActivated (InterfaceScreen s)
	{
		totalGuys = 0;
		guysSpawned = 0;
		foreach (AttackWave wave in attackWaveSegment.Waves)
		{
			foreach (SpawnSet spawnSet in wave.spawnSets)
			{
				totalGuys += spawnSet.instancesPerSpawn;
			}
			wave.OnSpawned -= OnSpawned;
			wave.OnSpawned += OnSpawned;
		}
	}

	private void OnSpawned (GameObject go)
	{
		guysSpawned++;

		// Example: with totalGuys at 10, the fifth spawn gives 0.5; if speedCurve maps that to
		// 0.5, Mathf.Lerp gives 2 + (4 - 2) * 0.5 = 3. Lerp clamps its factor, so curve values
		// outside 0 to 1 give the end speeds.
		float percent = (float)guysSpawned / (float)totalGuys;

		A_MoveInDirection mover = go.GetComponentInChildren<A_MoveInDirection>();
		if (mover != null)
		{
			float desiredSpeed = speedCurve.Evaluate(percent);

			mover.SetMoveSpeed(Mathf.Lerp(initialSpeed, finalSpeed, desiredSpeed));
		}
	}
}
