// Scene "combat": the player and, in front of it, an enemy body (the player's body without controls, cleaned up after
// death); the log tells the attacks played, the sword turning lethal, hits, deaths, effects, sounds and the cleanup (jobs 5 and 6).
using System.Collections.Generic;
using UnityEngine;

public static class CombatScene
{
	public static void Build()
	{
		Transform player = PlayerPrefab.Spawn(Vector3.zero);
		GameObject enemy = (GameObject)Object.Instantiate(Enemy(), new Vector3(0f, 0f, 1.5f), Quaternion.Euler(0f, 180f, 0f));
		global::Build.Add<CombatLog>(global::Build.Object("Log"), "player", player.gameObject, "enemy", enemy);
	}

	/// <summary>An enemy body without AI: a faction of its own, cleaned up a second after death with a one-second fade.</summary>
	public static GameObject Enemy()
	{
		GameObject enemy = PlayerPrefab.Body("Enemy", 1, Entity.Type.ENEMY);
		global::Build.Add<CleanUpAfterDeath>(enemy, "characterEvents", enemy.GetComponent<CharacterEvents>(), "cleanupTime", 1f, "fadeTime", 1f);
		Host.MakePrefab(enemy);
		return enemy;
	}
}

/// <summary>Logs the fight: clips starting on the upper layers, weapons turning lethal, damage and death events, sounds and the enemy's end.</summary>
public class CombatLog : MonoBehaviour
{
	public GameObject player;
	public GameObject enemy;
	private int sounds;
	private HashSet<string> playing = new HashSet<string>();
	private HashSet<Collider> lethal = new HashSet<Collider>();

	private void OnEnable()
	{
		sounds = AudioPlayer.blasts.Count;
		GameEvents.Subscribe<DamageEvent>(OnDamage);
		GameEvents.Subscribe<DeathEvent>(OnDeath);
	}

	private void OnDisable()
	{
		GameEvents.Unsubscribe<DamageEvent>(OnDamage);
		GameEvents.Unsubscribe<DeathEvent>(OnDeath);
	}

	private void OnDamage(DamageEvent e)
	{
		DamageInfo d = e.damageInfo;
		Debug.Log(d.victim.name + " hit by " + d.damager.name + ": " + d.damageType + " " + d.damageResult + " " + d.effectiveDamage + ", health " + d.victim.GetComponent<CharacterStatus>().health);
	}

	private void OnDeath(DeathEvent e)
	{
		Debug.Log(e.damageInfo.victim.name + " died");
	}

	private void LateUpdate()
	{
		foreach(AnimationState state in player.GetComponentInChildren<Animation>())
		{
			if(state.layer > 0 && state.enabled && playing.Add(state.name)) Debug.Log("player plays " + state.name);
			if(!state.enabled) playing.Remove(state.name);
		}
		foreach(ColliderAdder weapon in player.GetComponentsInChildren<ColliderAdder>())
		{
			if(weapon.currentCollider != null && lethal.Add(weapon.currentCollider)) Debug.Log(weapon.name + " lethal");
		}
		lethal.RemoveWhere(c => c == null);
		for(; sounds < AudioPlayer.blasts.Count; sounds++) Debug.Log("sound " + AudioPlayer.blasts[sounds].Key.name + " at " + AudioPlayer.blasts[sounds].Value);
		if(enemy == null)
		{
			if(!ReferenceEquals(enemy, null)) Debug.Log("enemy cleaned up");
			enemy = null;
			return;
		}
		Collider hurt = enemy.transform.Find("Model/HurtCollider").GetComponent<Collider>();
		Renderer mesh = enemy.GetComponentInChildren<Renderer>();
		if(Time.frameCount % 15 == 0 && enemy.GetComponent<CharacterStatus>().gameStatus == CharacterGameStatus.dead) Debug.Log("enemy dead, hurt collider " + (hurt.enabled ? "on" : "off") + ", alpha " + mesh.sharedMaterial.color.a.ToString("0.00"));
	}
}
