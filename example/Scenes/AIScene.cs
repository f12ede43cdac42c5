// Scene "ai": the level's navmesh (one closed ledge), the player, and three enemies spawned from the enemy prefab
// into a flock, with two waiting positions (job 9). The log tells each enemy's behaviour, target, animation and
// polygon as they change, the attacks and the player's hits; the status line the player's place and health.
using UnityEngine;
using B = Build;

public static class AIScene
{
	public static void Build()
	{
		NavMeshPrefab.Build();
		Transform player = PlayerPrefab.Spawn(new Vector3(-5f, 0f, 5f));
		player.gameObject.AddComponent<EnemyAttackPermissions>();
		GameObject enemy = EnemyPrefab.Build();
		enemy.AddComponent<AIWatch>();
		EnemyPrefab.Spawn(enemy, new Vector3(8f, 0f, -8f), new Vector3(5f, 0f, -8f), new Vector3(8f, 0f, -5f));
		AIWatch.count = 0;
		CharacterStatus status = player.GetComponent<CharacterStatus>();
		Status.scene = () => "player at " + Status.XZ(player.position) + " health " + status.health;
		GameObject log = B.Object("Log");
		log.AddComponent<EventLog>().On<AttackStartEvent>(e => e.attacker.name + " attacks " + e.target.name);
		log.AddComponent<HitLog>();
		CombatScene.WatchPlayer(player);
		StateMachine states = player.GetComponentInChildren<StateMachine>();
		Status.Watch("player state", () => states.currentState == null ? "none" : states.currentState.GetType().Name);
		Status.Watch("player slides", () => states.currentState is BM_TakeHit_Block ? player.position.ToString() : "-");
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
		Debug.Log(name + " " + what + " " + value + " at " + Status.XZ(transform.position));
	}
}

/// <summary>Logs the player's hits after they are dealt (its handler joins after the player's own).</summary>
public class HitLog : MonoBehaviour
{
	private void Start()
	{
		GameObject player = GameObject.FindWithTag("Player");
		player.GetComponent<CharacterEvents>().damageEvent += d => Debug.Log("player hit by " + d.damager.name + ": " + d.damageResult
			+ ", health " + player.GetComponent<CharacterStatus>().health);
	}
}
