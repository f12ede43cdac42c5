// Scene "ai": the level's navmesh (one closed ledge), the player, and three enemies spawned from the enemy prefab
// into a flock (job 9). The log tells each enemy's behaviour, target, movement animation and polygon as they change.
using UnityEngine;
using B = Build;

public static class AIScene
{
	public static void Build()
	{
		NavMeshPrefab.Build();
		B.Object("Combatants").AddComponent<CombatantRegistration>().gameObject.tag = "CombatantRegistration";
		B.Object("Combat control").AddComponent<AICombatControl>().gameObject.tag = "AICombatControl";
		FlockCreator flock = B.Object("Flock").AddComponent<FlockCreator>();
		flock.gameObject.tag = "FlockManager";
		PlayerSpawner spawner = B.Add<PlayerSpawner>(B.Object("Player spawner"), "playerPrefab", DummyPlayer());
		spawner.gameObject.tag = "PlayerSpawner";
		spawner.GetPlayer(B.Object("Player start", null, new Vector3(-5f, 0f, 5f)).transform);

		GameObject enemy = EnemyPrefab.Build();
		enemy.AddComponent<AIWatch>();
		GameObject group = B.Object("Spawn group");
		B.Object("Spawn point 1", group.transform, new Vector3(8f, 0f, -8f));
		B.Object("Spawn point 2", group.transform, new Vector3(5f, 0f, -8f));
		B.Object("Spawn point 3", group.transform, new Vector3(8f, 0f, -5f));
		B.Add<TestSpawnGroup>(group, "spawnGroup", group.AddComponent<SpawnGroup>(), "prefabToSpawn", enemy, "flock", flock, "numberToSpawn", 3);
		AIWatch.count = 0;
		B.Object("Log").AddComponent<AILog>();
	}

	private static GameObject DummyPlayer()
	{
		GameObject player = B.Object("Player");
		player.AddComponent<CharacterRoot>();
		CharacterEvents events = player.AddComponent<CharacterEvents>();
		NavigationEntity navigation = player.AddComponent<NavigationEntity>();
		B.Add<Combatant>(player, "navigationEntity", navigation);
		B.Add<CharacterStatus>(player, "characterEvents", events);
		player.AddComponent<EnemyAttackPermissions>();
		GameObject hurt = B.Object("Hurt", player.transform);
		B.Add<CapsuleCollider>(hurt, "center", new Vector3(0f, 1f, 0f), "radius", 0.4f, "height", 1.8f, "isTrigger", true);
		B.Add<CombatDamageCollider>(hurt, "characterEvents", events);
		Host.MakePrefab(player);
		return player;
	}
}

/// <summary>The log's view of one enemy: its behaviour, target, movement animation and polygon when they change.</summary>
public class AIWatch : MonoBehaviour
{
	public static int count;
	private readonly object[] last = new object[4];

	private void Start()
	{
		name = "enemy " + count++;
	}

	private void LateUpdate()
	{
		IState state = GetComponentInChildren<AI_StatePrioritizer>().currentState;
		Combatant target = GetComponent<TargetInfo>().mainTarget;
		NavigationPolygon polygon = GetComponent<NavigationEntity>().currentPolygon;
		Report(0, "does", state == null ? "nothing" : state.GetType().Name.Replace("AI_B_Melee_", ""));
		Report(1, "targets", target == null ? "nobody" : target.name);
		Report(2, "animates", Playing(GetComponentInChildren<Animation>()));
		Report(3, "is on", polygon == null ? "no polygon" : polygon.name);
	}

	private static string Playing(Animation animation)
	{
		AnimationState top = null;
		foreach(AnimationState s in animation)
		{
			if(s.enabled && (top == null || s.layer > top.layer || (s.layer == top.layer && s.weight > top.weight))) top = s;
		}
		return top == null ? "nothing" : top.name;
	}

	private void Report(int index, string what, object value)
	{
		if(Equals(last[index], value)) return;
		last[index] = value;
		Vector3 p = transform.position;
		Debug.Log(name + " " + what + " " + value + " at (" + p.x.ToString("0.0") + ", " + p.z.ToString("0.0") + ")");
	}
}

/// <summary>The log's view of the fight: attack starts and the player's hits.</summary>
public class AILog : MonoBehaviour
{
	private void Start()
	{
		GameEvents.Subscribe<AttackStartEvent>(OnAttackStart);
		Transform player = GameObject.FindWithTag("PlayerSpawner").GetComponent<PlayerSpawner>().playerInstance;
		player.GetComponent<CharacterEvents>().damageEvent += d => Debug.Log(d.victim.name + " hit by " + d.damager.name + ": " + d.damageResult
			+ ", health " + d.victim.GetComponent<CharacterStatus>().health);
	}

	private void OnDestroy()
	{
		GameEvents.Unsubscribe<AttackStartEvent>(OnAttackStart);
	}

	private void OnAttackStart(AttackStartEvent e)
	{
		Debug.Log(e.attacker.name + " attacks " + e.target.name);
	}
}
