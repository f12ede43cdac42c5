// Scene "combat": the player, an enemy body in front of it (the player's body without controls, faded and cleaned up
// after death, or at once out of the camera's sight) and one behind it that a ragdoll replaces (jobs 5 and 6). The log
// tells the player's upper-layer clips, the weapons turning lethal, the damage and death events, effects, sounds, and the
// enemies' state, fade and cleanup.
using System.Linq;
using UnityEngine;
using B = Build;

public static class CombatScene
{
	public static void Build()
	{
		Transform player = PlayerPrefab.Spawn(Vector3.zero);
		GameObject enemy = (GameObject)Object.Instantiate(Enemy(), new Vector3(0f, 0f, 1.5f), Quaternion.Euler(0f, 180f, 0f));
		GameObject behind = (GameObject)Object.Instantiate(Enemy(Ragdoll()), new Vector3(0f, 0f, -2.5f), Quaternion.identity);
		B.Object("Log").AddComponent<EventLog>().On<DamageEvent>(e => "DamageEvent: " + e.damageInfo.victim.name + " hit by " + e.damageInfo.damager.name + ", "
			+ e.damageInfo.damageType + " " + e.damageInfo.damageResult + " " + e.damageInfo.effectiveDamage + ", health " + e.damageInfo.victim.GetComponent<CharacterStatus>().health)
			.On<DeathEvent>(e => "DeathEvent: " + e.damageInfo.victim.name + " died");
		WatchPlayer(player);
		Status.Watch("enemy", () => enemy == null ? "cleaned up" : enemy.GetComponent<CharacterStatus>().gameStatus + ", hurt collider "
			+ (enemy.transform.Find("Model/HurtCollider").GetComponent<Collider>().enabled ? "on" : "off"));
		Status.Watch("enemy alpha", () => enemy == null ? "-" : enemy.GetComponentInChildren<Renderer>().sharedMaterial.color.a.ToString("0.0"));
		Status.Watch("enemy behind", () => behind == null ? "replaced" : behind.GetComponent<CharacterStatus>().gameStatus.ToString());
		Status.Watch("ragdoll colour", () => Object.FindObjectOfType<InertRagdoll>() == null ? "-" : Object.FindObjectOfType<InertRagdoll>().GetComponentInChildren<Renderer>().sharedMaterial.color.ToString());
		PlayerScene.WatchSounds();
	}

	/// <summary>Watches the player's upper-layer clips, its lethal weapons, the attacker its BlockInfo names and the camera system's place (shaken by blocks).</summary>
	public static void WatchPlayer(Transform player)
	{
		Animation animation = player.GetComponentInChildren<Animation>();
		Status.Watch("player plays", () => string.Join(", ", animation.Cast<AnimationState>().Where(s => s.layer > 0 && s.enabled).Select(s => s.name)));
		Status.Watch("lethal", () => string.Join(", ", player.GetComponentsInChildren<ColliderAdder>().Where(w => w.currentCollider != null).Select(w => w.name)));
		Status.Watch("player's attacker", () => player.GetComponent<BlockInfo>().CurrentAttacker == null ? "none" : player.GetComponent<BlockInfo>().CurrentAttacker.name);
		Transform cameraSystem = GameObject.FindWithTag("CameraSystem").transform;
		Status.Watch("camera system", () => cameraSystem.position);
	}

	/// <summary>An enemy body without AI, of a faction of its own: at death replaced by the ragdoll, or without one cleaned up a second later with a one-second fade, or at once when no camera sees its mesh.</summary>
	public static GameObject Enemy(GameObject ragdoll = null)
	{
		GameObject enemy = PlayerPrefab.Body("Enemy", 1, Entity.Type.ENEMY);
		CleanUpAfterDeath cleaner = B.Add<CleanUpAfterDeath>(enemy, "characterEvents", enemy.GetComponent<CharacterEvents>(), "cleanupTime", 1f, "fadeTime", 1f, "ragdoll", ragdoll);
		B.Add<CleanUpOnBecameInvisible>(enemy.transform.Find("Model/Mesh").gameObject, "cleaner", cleaner);
		Host.MakePrefab(enemy);
		return enemy;
	}

	/// <summary>A ragdoll prefab: a model with the body's mesh and a pelvis as its base body, glowing when the player's hit killed it.</summary>
	private static GameObject Ragdoll()
	{
		GameObject ragdoll = B.Object("Ragdoll");
		ragdoll.AddComponent<EffectLog>();
		B.Add<BasicHitFlash>(ragdoll, "glowColor", Color.red);
		GameObject model = B.Object("Model", ragdoll.transform);
		B.Add<Renderer>(B.Object("Mesh", model.transform), "_sharedMaterial", new Material((Shader)null));
		B.Add<InertRagdoll>(model, "baseBody", B.Object("Pelvis", model.transform, Vector3.up).AddComponent<Rigidbody>());
		Host.MakePrefab(ragdoll);
		return ragdoll;
	}
}
