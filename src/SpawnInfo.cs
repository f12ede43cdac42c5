/*
 * Records how and where a character spawns and lets listeners react to activation and
 * deactivation. UseSpawnMethod is true only while a method other than None is set and deactivation
 * has not happened. OnSpawnDeactivated fires its callbacks and then marks the spawn finished for
 * good.
 */
using UnityEngine;
using System;

public class SpawnInfo : MonoBehaviour {
	
	public enum SpawnMethod {
		None,
		ClimbAboard,
		JumpOffBoard,
		MoveToPosition,
	}
	
	private bool finished;
	
	/// <summary>
	/// Starting with empty delegates lets the callbacks be invoked without a null check.
	/// </summary>
	public Action onSpawnActivated = delegate {};
	public Action onSpawnDeactivated = delegate {};
	
	public SpawnMethod spawnMethod {
		get;
		private set;
	}
	
	public Vector3 spawnTargetPos {
		get;
		private set;
	}
	
	public bool UseSpawnMethod {
		get {
			return !finished && spawnMethod != SpawnMethod.None;
		}
	}
	
	public void SetMethod (SpawnMethod method) {
		spawnMethod = method;
	}
	
	public void OnSpawnActivated () {
		onSpawnActivated();
	}
	
	public void SetSpawnTarget (Vector3 target) {
		spawnTargetPos = target;
	}
	
	public void OnSpawnDeactivated () {
		onSpawnDeactivated();
		finished = true;
	}
}
