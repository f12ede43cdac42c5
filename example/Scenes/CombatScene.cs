// Scene "combat": the player and, in front of it, an enemy body (the player's body without controls, cleaned up after
// death; jobs 5 and 6). The log tells the player's upper-layer clips, the weapons turning lethal, the damage and death
// events, effects, sounds, and the enemy's health, hurt collider, fade and cleanup.
using System.Linq;
using UnityEngine;

public static class CombatScene
{
	public static void Build()
	{
		Transform player = PlayerPrefab.Spawn(Vector3.zero);
		GameObject enemy = (GameObject)Object.Instantiate(Enemy(), new Vector3(0f, 0f, 1.5f), Quaternion.Euler(0f, 180f, 0f));
		global::Build.Object("Log").AddComponent<CombatLog>();
		Animation animation = player.GetComponentInChildren<Animation>();
		Status.Watch("player plays", () => string.Join(", ", animation.Cast<AnimationState>().Where(s => s.layer > 0 && s.enabled).Select(s => s.name)));
		Status.Watch("lethal", () => string.Join(", ", player.GetComponentsInChildren<ColliderAdder>().Where(w => w.currentCollider != null).Select(w => w.name)));
		Status.Watch("enemy", () => enemy == null ? "cleaned up" : enemy.GetComponent<CharacterStatus>().gameStatus + ", hurt collider "
			+ (enemy.transform.Find("Model/HurtCollider").GetComponent<Collider>().enabled ? "on" : "off"));
		Status.Watch("enemy alpha", () => enemy == null ? "-" : enemy.GetComponentInChildren<Renderer>().sharedMaterial.color.a.ToString("0.0"));
		PlayerScene.WatchSounds();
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

/// <summary>Logs the damage and death events as GameEvents passes them on, while the scene runs.</summary>
public class CombatLog : MonoBehaviour
{
	private void OnEnable()
	{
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
		Debug.Log("DamageEvent: " + d.victim.name + " hit by " + d.damager.name + ", " + d.damageType + " " + d.damageResult + " " + d.effectiveDamage
			+ ", health " + d.victim.GetComponent<CharacterStatus>().health);
	}

	private void OnDeath(DeathEvent e)
	{
		Debug.Log("DeathEvent: " + e.damageInfo.victim.name + " died");
	}
}
