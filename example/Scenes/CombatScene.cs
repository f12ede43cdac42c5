// Scene "combat": the player, an enemy body in front of it (the player's body without controls, faded and cleaned up
// after death, or at once out of the camera's sight) and one behind it that a ragdoll replaces (jobs 5 and 6), and at
// x = 6..10 an arena the Fight button shows: an immortal dummy, a burner's fire (damage over time) and spikes (instant kill),
// and fake combatants hitting by clip events (job 6). The log tells the player's upper-layer clips, the weapons turning
// lethal, the damage and death events, effects, sounds, and the enemies' state, fade and cleanup.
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
		B.Object("Log").AddComponent<EventLog>().On<DamageEvent>(e => "DamageEvent: " + e.damageInfo.victim.name + " hit by " + (e.damageInfo.damager == null ? "nobody" : e.damageInfo.damager.name) + ", "
			+ e.damageInfo.damageType + " " + e.damageInfo.damageResult + " " + e.damageInfo.effectiveDamage + ", health " + e.damageInfo.victim.GetComponent<CharacterStatus>().health)
			.On<DeathEvent>(e => "DeathEvent: " + e.damageInfo.victim.name + " died");
		WatchPlayer(player);
		Status.Watch("enemy", () => enemy == null ? "cleaned up" : enemy.GetComponent<CharacterStatus>().gameStatus + ", hurt collider "
			+ (enemy.transform.Find("Model/HurtCollider").GetComponent<Collider>().enabled ? "on" : "off"));
		Status.Watch("enemy alpha", () => enemy == null ? "-" : enemy.GetComponentInChildren<Renderer>().sharedMaterial.color.a.ToString("0.0"));
		Status.Watch("enemy behind", () => behind == null ? "replaced" : behind.GetComponent<CharacterStatus>().gameStatus.ToString());
		Combatant front = enemy.GetComponent<Combatant>(), back = behind.GetComponent<Combatant>();
		Status.Watch("player's attack targets", () => "enemy " + player.GetComponent<TargetInfo>().ContainsTarget(front) + ", enemy behind " + player.GetComponent<TargetInfo>().ContainsTarget(back));
		Status.Watch("ragdoll colour", () => Object.FindObjectOfType<InertRagdoll>() == null ? "-" : Object.FindObjectOfType<InertRagdoll>().GetComponentInChildren<Renderer>().sharedMaterial.color.ToString());
		PlayerScene.WatchSounds();
		Arena();
	}

	/// <summary>The arena, hidden until the Fight button shows it: the immortal dummy (40 health) in the burner's fire, lethal from 1 s to 5 s and
	/// burning every second, the burner's spikes that kill outright at x = 10, and fakes A and B that hit each other by clip events and C with no opponent.</summary>
	private static void Arena()
	{
		GameObject arena = B.Object("Arena");
		arena.SetActive(false);
		B.Button("Fight", null, () => arena.SetActive(true)).transform.position = new Vector3(0f, -50f, 0f); // UI, out of the world's way
		B.Set(Place(PlayerPrefab.Body("Dummy", 1, Entity.Type.ENEMY), arena, new Vector3(8f, 0f, 0f)).GetComponent<CharacterStatus>(), "immortal", true, "health", 40f);
		Transform burner = Place(PlayerPrefab.Body("Burner", 0, Entity.Type.FRIENDLY), arena, new Vector3(8f, 0f, -2f));
		Zone(burner, "Fire", new Vector3(8f, 1f, 0f), new DamageInfo(DamageType.melee, 15f), "SetLethal", 1f, "SetUnlethal", 5f);
		Zone(burner, "Spikes", new Vector3(10f, 1f, 0f), new DamageInfo(DamageType.melee, 1f) { instantKill = true }, "SetLethal", 0f);
		FakeCombatant a = Fake(arena, "FakeA", 0.5f), b = Fake(arena, "FakeB", 1.5f);
		B.Set(a, "opponent", b);
		B.Set(b, "opponent", a);
		Fake(arena, "FakeC", 2.5f);
	}

	/// <summary>Puts a body into the arena at that place.</summary>
	private static Transform Place(GameObject body, GameObject arena, Vector3 position)
	{
		body.transform.parent = arena.transform;
		body.transform.position = position;
		return body.transform;
	}

	/// <summary>A damage-over-time weapon of the owner: a sphere it adds while lethal, its damage, and a clip calling SetLethal/SetUnlethal.</summary>
	private static void Zone(Transform owner, string name, Vector3 position, DamageInfo damage, params object[] events)
	{
		GameObject zone = B.Object(name, owner, position);
		B.Add<CapsuleColliderAdder>(zone, "radius", 1f, "height", 0f);
		B.Add<CombatAttackColliderDoT>(zone, "weapon", B.Add<Weapon>(zone, "damage", damage));
		Clip(zone, 6f, events);
	}

	/// <summary>A fake combatant with its events, status and combatant (faction 0), whose clip calls HitOpponent at that second.</summary>
	private static FakeCombatant Fake(GameObject arena, string name, float hitTime)
	{
		GameObject fake = B.Object(name, arena.transform, new Vector3(6f, 0f, 0f));
		CharacterEvents events = fake.AddComponent<CharacterEvents>();
		B.Add<CharacterStatus>(fake, "characterEvents", events);
		fake.AddComponent<Combatant>();
		Clip(fake, hitTime, "HitOpponent", hitTime);
		return B.Add<FakeCombatant>(fake, "characterEvents", events);
	}

	/// <summary>A clip the object plays once when it first wakes, its animation events calling the functions named at the seconds given.</summary>
	private static void Clip(GameObject go, float length, params object[] events)
	{
		AnimationClip clip = Host.MakeClip(go.name, length, WrapMode.Once);
		for(int i = 0; i < events.Length; i += 2) clip.AddEvent(new AnimationEvent { functionName = (string)events[i], time = (float)events[i + 1] });
		B.Add<Animation>(go, "clip", clip).AddClip(clip, clip.name);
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
