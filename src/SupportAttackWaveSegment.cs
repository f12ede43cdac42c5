/*
 * Simple attack wave segment that also starts its ally waves on activation; that coroutine is not
 * awaited, so completion follows the main waves only.
 */
using System.Collections.Generic;
using UnityEngine;

public class SupportAttackWaveSegment : SimpleAttackWaveSegment
{
	#region Inspector Fields
	[SerializeField]
	private List<AttackWave> allyWaves = new List<AttackWave>();
	#endregion

	#region Overridden API
	protected override void Activate ()
	{
		base.Activate();
		SpawnWaves(allyWaves);
	}
	#endregion
}
