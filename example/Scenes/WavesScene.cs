// Scene "waves": attack waves (job 10) in a level flow. A beach segment (checkpoint, two waves from spawn groups with
// spawn instructions, enemies faster with every spawn, arrow rain), a segment with allies, a boss segment taking
// screenshots, a cutscene with arrow rain, and a navigation-only segment the player walks into; then the exit.
using System.Collections.Generic;
using System.Reflection;
using Spaghetti;
using UnityEngine;
using B = Build;

public static class WavesScene
{
	public static void Build()
	{
		NavMeshPrefab.Build();
		GameObject playerPrefab = ArrowsScene.Player();
		playerPrefab.AddComponent<EnemyAttackPermissions>();
		// The player gets 500 health, ten times the 50 of enemies and allies and five times the
		// boss's 100.
		B.Set(playerPrefab.GetComponent<CharacterStatus>(), "maxHealth", 500f, "health", 500f);
		PlayerSpawner spawner = PlayerPrefab.Level(playerPrefab);
		EnemyPrefab.Level();
		B.Object("Screenshots").AddComponent<ScreenshotTaker>();
		// Each death names its damager, or "an arrow" when the damage has no damager.
		B.Object("Log").AddComponent<EventLog>().On<CombatModeEndEvent>(e => "combat ends: " + e.segment.name)
			.On<DeathEvent>(e => e.damageInfo.victim.name + " killed by " + (e.damageInfo.damager != null ? e.damageInfo.damager.name : "an arrow"));
		ArrowLauncher launcher = ArrowsScene.Range(false);
		// The one launcher is shared by the beach's arrow rain and the cutscene's.
		List<ArrowLauncher> launchers = new List<ArrowLauncher> { launcher };
		GameObject enemy = Enemy("Enemy", Entity.Type.ENEMY, Entity.SubType.NONE, 50f);
		GameObject ally = Enemy("Ally", Entity.Type.FRIENDLY, Entity.SubType.NONE, 50f);
		GameObject boss = Enemy("Boss", Entity.Type.ENEMY, Entity.SubType.ARTEMISIA, 100f);
		// The first vector of each group is its spawn target and the rest are its spawn points:
		// four for the west boats, three for the east boats and two for the north.
		SpawnGroup west = Group("West boats", SpawnInfo.SpawnMethod.JumpOffBoard, new Vector3(-5f, 0f, -5f), new Vector3(-3f, 0f, 3f), new Vector3(-9f, 0f, -9f), new Vector3(-6f, 0f, -9f), new Vector3(-9f, 0f, -6f));
		SpawnGroup east = Group("East boats", SpawnInfo.SpawnMethod.ClimbAboard, new Vector3(5f, 0f, -5f), new Vector3(3f, 0f, -3f), new Vector3(9f, 0f, -9f), new Vector3(6f, 0f, -9f));
		SpawnGroup north = Group("North", SpawnInfo.SpawnMethod.MoveToPosition, new Vector3(-5f, 0f, 5f), new Vector3(-8f, 0f, 8f), new Vector3(-5f, 0f, 9f));

		GameObject flow = B.Object("Flow");
		// Every segment uses this start point as its desired position; turned 180 degrees about y,
		// it faces along -z.
		Transform start = B.Object("Start", flow.transform, new Vector3(-3f, 0f, -2f)).transform;
		start.rotation = Quaternion.Euler(0f, 180f, 0f);
		// The beach runs two waves of 2 enemies each, first from the west boats and then from the
		// east, with finishAfterSecs of -1 and 5.
		SimpleAttackWaveSegment beach = B.Add<SimpleAttackWaveSegment>(B.Object("Beach", flow.transform), "desiredPosition", start,
			"waves", new List<AttackWave> { Wave("beach 1", west, enemy, 2, 0, -1f), Wave("beach 2", east, enemy, 2, 0, 5f) },
			"maxTimePerStraggler", 4f, "completionDelay", 1f);
		B.Add<Checkpoint>(beach.gameObject, "CheckpointName", "beach");
		// Both keyframes have tangents of 1, the slope between them, so the curve rises linearly
		// from 0 at time 0 to 1 at time 1.
		B.Add<MakeEnemiesFasterWithEverySpawn>(beach.gameObject, "speedCurve", new AnimationCurve(new Keyframe(0f, 0f, 1f, 1f), new Keyframe(1f, 1f, 1f, 1f)));
		beach.gameObject.AddComponent<SendCombatEndEventWhenFinished>();
		B.Add<ArrowRain>(beach.gameObject, "playableSegment", beach, "minimumInterval", 8f, "initialOffset", 3f, "launchers", launchers);
		// Support runs an enemy wave from the east beside an ally wave from the north, does not
		// wait for stragglers to be killed, and clears the remaining combatants when it finishes.
		SupportAttackWaveSegment support = B.Add<SupportAttackWaveSegment>(B.Object("Support", flow.transform), "desiredPosition", start,
			"waves", new List<AttackWave> { Wave("support enemies", east, enemy, 2, 0, 12f) }, "allyWaves", new List<AttackWave> { Wave("allies", north, ally, 2, 0, -1f) },
			"killStragglersToComplete", false, "clearRemainingCombatantsOnFinish", true, "completionDelay", 1f);
		support.gameObject.AddComponent<SendCombatEndEventWhenFinished>();
		// The boss wave spawns one boss from the west boats while one supporting enemy comes from
		// the east.
		BossAttackWaveSegment bossFight = B.Add<BossAttackWaveSegment>(B.Object("Boss fight", flow.transform), "desiredPosition", start,
			"boss", Wave("boss", west, boss, 1, 0, -1f), "supportWaves", new List<AttackWave> { Wave("boss support", east, enemy, 1, 0, -1f) },
			"clearRemainingCombatantsOnFinish", true, "completionDelay", 1f);
		B.Add<TakeEnemyScreenshot>(bossFight.gameObject, "initialChance", 1f);
		bossFight.gameObject.AddComponent<SendCombatEndEventWhenFinished>();
		GenericCutscene cutscene = B.Add<GenericCutscene>(B.Object("Cutscene", flow.transform), "duration", 4f);
		B.Add<ArrowRainInCutscene>(cutscene.gameObject, "cutscene", cutscene, "initialOffset", 0.5f, "launchers", launchers);
		// The walk segment sits on a 4 by 2 by 1 trigger box at (-3, 1, 4).
		GameObject gate = B.Object("Walk to the gate", flow.transform, new Vector3(-3f, 1f, 4f));
		B.Add<BoxCollider>(gate, "size", new Vector3(4f, 2f, 1f), "isTrigger", true);
		NavigationOnlySegment walk = B.Add<NavigationOnlySegment>(gate, "desiredPosition", start);
		ExitScreen exit = B.Object("Exit", flow.transform).AddComponent<ExitScreen>();
		InterfaceScreen[] screens = { beach, support, bossFight, cutscene, walk, exit };
		// The array order is the flow order: each screen's Next output is linked to the screen
		// after it, the exit gets no Next slot because the bound check stops before it, and the
		// runner starts at the beach.
		for(int i = 0; i < screens.Length; i++)
		{
			if(i + 1 < screens.Length) screens[i].panel.AddOutputSlot("Next", screens[i + 1]);
			screens[i].onActivated += s => Debug.Log(s.name + " starts");
		}
		B.Add<StateMachineRunner>(flow, "entry", beach);

		// The out variable is declared outside the lambda so that each run of the watch can write
		// the last event into it and read its Identifier.
		CheckpointReachedEvent checkpoint;
		Status.Watch("checkpoint", () => FlowEvents.TryGetLastEvent(out checkpoint) ? checkpoint.Identifier : "none");
		Status.Watch("screenshots", () => string.Join(", ", Host.screenshots));
		// The scene line stays empty until the spawner has a player instance.
		Status.scene = () => spawner.playerInstance == null ? "" : "player at " + Status.XZ(spawner.playerInstance.position)
			+ " health " + spawner.playerInstance.GetComponent<CharacterStatus>().health;
	}

	/// <summary>The enemy prefab as a kind of character, with a name, three helmet configurations and SpawnInfo.</summary>
	private static GameObject Enemy(string kind, Entity.Type type, Entity.SubType subType, float health)
	{
		GameObject go = EnemyPrefab.Build();
		go.name = kind;
		Combatant combatant = go.GetComponent<Combatant>();
		// FRIENDLY characters get faction 0 and every other type faction 1, so allies and enemies
		// are on opposite factions.
		combatant.entity = new Entity { faction = type == Entity.Type.FRIENDLY ? 0 : 1, type = type, subType = subType };
		B.Set(go.GetComponent<CharacterStatus>(), "maxHealth", health, "health", health);
		go.AddComponent<EnemyNames>();
		go.transform.Find("Model/HurtCollider").gameObject.layer = ArrowsScene.Body;
		go.AddComponent<SpawnInfo>();
		Transform model = go.transform.Find("Model");
		GameObject helmet = B.Object("Helmet", model), crest = B.Object("Crest", model), visor = B.Object("Visor", model);
		RandomHelmetConfiguration helmets = go.AddComponent<RandomHelmetConfiguration>();
		// Configuration is a non-public nested type, so its instances are made through reflection
		// with the nonPublic flag, which also reaches a non-public parameterless constructor; the
		// three configurations remove nothing, the crest, or the crest and visor.
		System.Type configuration = typeof(RandomHelmetConfiguration).GetNestedType("Configuration", BindingFlags.NonPublic);
		System.Collections.IList configurations = (System.Collections.IList)System.Activator.CreateInstance(typeof(List<>).MakeGenericType(configuration));
		foreach(GameObject[] removed in new[] { new GameObject[0], new[] { crest }, new[] { crest, visor } })
		{
			object c = System.Activator.CreateInstance(configuration, true);
			B.Set(c, "elementsToRemove", removed);
			configurations.Add(c);
		}
		B.Set(helmets, "configurations", configurations);
		go.AddComponent<EnemyWatch>();
		return go;
	}

	/// <summary>A spawn group: its points, and instructions to spawn by the method towards the target.</summary>
	private static SpawnGroup Group(string name, SpawnInfo.SpawnMethod method, Vector3 target, params Vector3[] points)
	{
		GameObject go = B.Object(name);
		// Each point is turned to look along -p, back toward the world origin; the point (-9, 0,
		// -9), for example, faces along (1, 0, 1).
		foreach(Vector3 p in points) B.Object("Point", go.transform, p).transform.rotation = Quaternion.LookRotation(-p);
		SpawnGroup group = go.AddComponent<SpawnGroup>();
		B.Add<SetSpawnMethod>(go, "spawnMethod", method);
		B.Add<SetSpawnTarget>(go, "targetArea", B.Object(name + " target", null, target).transform);
		return group;
	}

	private static AttackWave Wave(string name, SpawnGroup group, GameObject prefab, int count, int finishWhenLessOrEqual, float finishAfterSecs)
	{
		// Every wave has one spawn set with 0.5 seconds between spawns and a 0.5-second spawn
		// delay; only the name, group, prefab, count and the two finish values vary.
		SpawnSet set = new SpawnSet();
		set.prefab = prefab;
		set.instancesPerSpawn = count;
		B.Set(set, "waitBetweenSpawns", 0.5f);
		AttackWave wave = new AttackWave();
		B.Set(wave, "elementName", name);
		wave.spawnGroup = group;
		wave.spawnSets.Add(set);
		wave.spawnDelay = 0.5f;
		wave.finishWhenLessOrEqual = finishWhenLessOrEqual;
		wave.finishAfterSecs = finishAfterSecs;
		wave.OnWaveFinished += () => Debug.Log("wave " + name + " finished");
		return wave;
	}
}

/// <summary>Logs a spawned character: its name, place, helmet parts, spawn method and target, and speed; and its removal.</summary>
public class EnemyWatch : MonoBehaviour
{
	/// <summary>
	/// Kept from Start so that OnDestroy can tell a death from a removal.
	/// </summary>
	private CharacterStatus status;

	private void Start()
	{
		status = GetComponent<CharacterStatus>();
		List<string> parts = new List<string>();
		// Only children of Model named Helmet, Crest or Visor are listed, so the log shows which
		// of the three parts are still there when Start runs.
		foreach(Transform t in transform.Find("Model"))
		{
			if(t.name == "Helmet" || t.name == "Crest" || t.name == "Visor") parts.Add(t.name);
		}
		SpawnInfo info = GetComponent<SpawnInfo>();
		// The move speed is unboxed to float in the log line, which throws if the value read is
		// not a boxed float.
		object speed = B.Get(GetComponentInChildren<A_MoveInDirection>(), "moveSpeed");
		Entity entity = GetComponent<Combatant>().entity;
		Debug.Log(name + " (" + entity.type + (entity.subType != Entity.SubType.NONE ? " " + entity.subType : "") + ") spawns at (" + transform.position.x + ", " + transform.position.z + ") wearing "
			+ string.Join("+", parts) + ", " + info.spawnMethod + " to " + info.spawnTargetPos + ", speed " + ((float)speed).ToString("0.00"));
	}

	private void OnDestroy()
	{
		// Deaths are already logged by the DeathEvent handler in the scene, so only the removal of
		// a character that is not dead is logged here.
		if(status.gameStatus != CharacterGameStatus.dead) Debug.Log(name + " removed");
	}
}
