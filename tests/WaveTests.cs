/*
 * Exercises attack waves, spawn groups, arrow volleys and boss screenshots in two ways. Two tests
 * replay recorded input through PlayerTests.Run and read the log, where each line starts with its
 * frame number and a colon. The rest build small scenes with Host.Load, step frames by hand and
 * watch wave events. Frame is the shared helper for reading a line's frame.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class WaveTests
{
	/// <summary>
	/// Returns the frame of the first line containing part, so "45: wave beach 1 finished" gives
	/// 45; later matches are ignored.
	/// </summary>
	private static int Frame(List<string> log, string part)
	{
		string line = log.Find(l => l.Contains(part));
		Assert.True(line != null, "no line with " + part);
		return int.Parse(line.Split(':')[0]);
	}

	[Fact]
	public void WavesSpawnFasterNamedEnemiesAndSegmentsMoveOnByKillsTimeoutStragglersBossAndWalking()
	{
		List<string> log = PlayerTests.Run("waves", PlayerTests.InputFile("waves"));
		// Beach spawns are the enemy spawn lines logged on a frame before the support segment
		// starts.
		List<string> beach = log.FindAll(l => l.Contains("(ENEMY) spawns") && Frame(log, "Support starts") > int.Parse(l.Split(':')[0]));
		// The last four characters of each beach spawn line must read 2.50, 3.00, 3.50 and 4.00,
		// in spawn order.
		Assert.Equal(new[] { "2.50", "3.00", "3.50", "4.00" }, beach.ConvertAll(l => l.Substring(l.Length - 4)));
		// A spawn line containing ": Enemy" would mean the generic name was kept instead of a
		// given one.
		Assert.DoesNotContain(beach, l => l.Contains(": Enemy"));
		// The text from "wearing" up to the next comma must differ between at least two beach
		// spawns.
		Assert.True(new HashSet<string>(beach.ConvertAll(l => l.Substring(l.IndexOf("wearing")).Split(',')[0])).Count > 1);
		Assert.Contains("1: checkpoint: beach", log);
		List<string> kills = log.FindAll(l => l.EndsWith("killed by Player(Clone)"));
		// Frame(kills, kills[1]) is the frame of the second player kill; the first beach wave must
		// finish on that same frame.
		Assert.Equal(Frame(log, "wave beach 1 finished"), Frame(kills, kills[1]));
		// Combat ends 123 frames after the second beach wave finishes.
		Assert.Equal(120 + 3, Frame(log, "combat ends: Beach") - Frame(log, "wave beach 2 finished"));
		// Exactly two objects are removed on the frame combat ends.
		Assert.Equal(2, log.FindAll(l => l.StartsWith(Frame(log, "combat ends: Beach") + ":") && l.EndsWith(" removed")).Count);
		Assert.True(Frame(log, "wave support enemies finished") < Frame(log, "Boss fight starts"));
		Assert.Contains(log, l => l.Contains(": screenshots: BOSS_"));
		string boss = log.Find(l => l.Contains("(ENEMY ARTEMISIA) spawns"));
		// The text between the first ": " and "(" of the boss spawn line is its name with a
		// trailing space. That name's kill by the player must land on the frame the boss wave
		// finishes.
		Assert.Equal(Frame(log, boss.Substring(boss.IndexOf(": ") + 2).Split('(')[0] + "killed by Player"), Frame(log, "wave boss finished"));
		Assert.True(Frame(log, "Walk to the gate starts") < Frame(log, "Exit starts"));
		Assert.EndsWith(": quit", log[log.Count - 1]);
	}

	[Fact]
	public void SegmentCutsceneAndTimerVolleysFireOneArrowPerZoneThatHurtsSticksSplashesAndFades()
	{
		List<string> log = PlayerTests.Run("arrows", PlayerTests.InputFile("arrows"));
		// Volleys must start at exactly these four frames.
		Assert.Equal(new[] { "31", "190", "244", "331" }, log.FindAll(l => l.EndsWith(": volley starts from Launcher")).ConvertAll(l => l.Split(':')[0]));
		// All four volleys together launch 20 arrows.
		Assert.Equal(20, log.FindAll(l => l.Contains(" launched at (")).Count);
		// Lines from frame 1 are skipped, so the first "no" counted comes after a rain, not the
		// starting state.
		Assert.True(Frame(log.FindAll(l => !l.StartsWith("1:")), "notices a rain: no") > Frame(log, "arrow 5 down"), "a rain ends once its last arrow is down");
		foreach(string part in new[] { ": Player notices a rain: yes, from (0.0, 1.0, -25.0)", ": Soldier health: 75", ": Player health: 75", "after an arc up to y 8.", "stuck in Soldier",
			"stuck in HurtCollider", "stuck in Wooden target", ": sound splash at", ": sound fly-by at", "removed, alpha 0.5", ": HUD controls: ARCHERY" })
		{
			Assert.Contains(log, l => l.Contains(part));
		}
		Assert.Equal("544: quit", log[log.Count - 1]);
	}

	/// <summary>
	/// Builds a minimal combatant. CharacterStatus is wired to a CharacterEvents on the same
	/// object, and the entity faction is the numeric value of its type.
	/// </summary>
	private static GameObject Body(string name, Entity.Type type, Entity.SubType subType = Entity.SubType.NONE)
	{
		GameObject go = Build.Object(name);
		Build.Add<CharacterStatus>(go, "characterEvents", go.AddComponent<CharacterEvents>());
		Build.Add<Combatant>(go, "entity", new Entity { type = type, subType = subType, faction = (int)type });
		go.AddComponent<NavigationEntity>();
		return go;
	}

	[Fact]
	public void SpawnPointsOutOfViewComeFirstAndLooserOnesFillTheRestWithoutRepeats()
	{
		Host.Reset();
		SpawnGroup group = null;
		Host.Load(() =>
		{
			// A default camera at the origin looks along +z, so the points at negative z lie
			// behind it and outside the frustum.
			Build.Tagged("MainCamera").AddComponent<Camera>();
			group = Build.Object("Group").AddComponent<SpawnGroup>();
			foreach(float z in new[] { -5f, -6f, 5f, 6f }) Build.Object("Point", group.transform, new Vector3(0f, 0f, z));
		});
		List<SpawnPoint> points = group.GetSpawnPoints(3, group.IsOutsideFrustum);
		// Both out-of-view points come first, in either order, so they are sorted before
		// comparing.
		Assert.Equal(new[] { -6f, -5f }, new[] { points[0].position.z, points[1].position.z }.OrderBy(z => z));
		Assert.True(points[2].position.z > 0f);
		// Even when no point passes the filter, asking for four still returns all four with none
		// repeated.
		Assert.Equal(4, group.GetSpawnPoints(4, p => false).Distinct().Count());
	}

	[Fact]
	public void EachKillRestartsTheStragglerTimeThenTheRestAreRemovedAndTheWaveFinishedOnce()
	{
		Host.Reset();
		SimpleAttackWaveSegment segment = null;
		AttackWave wave = new AttackWave();
		List<float> ends = new List<float>();
		int finished = 0;
		Host.Load(() =>
		{
			Build.Tagged("CombatantRegistration").AddComponent<CombatantRegistration>();
			Build.Tagged("FlockManager").AddComponent<FlockCreator>();
			GameObject player = Body("Player", Entity.Type.FRIENDLY), enemy = Body("Enemy", Entity.Type.ENEMY);
			Host.MakePrefab(player);
			Host.MakePrefab(enemy);
			Build.Add<PlayerSpawner>(Build.Tagged("PlayerSpawner"), "playerPrefab", player);
			SpawnGroup group = Build.Object("Group").AddComponent<SpawnGroup>();
			Build.Object("A", group.transform, Vector3.right);
			Build.Object("B", group.transform, -Vector3.right);
			wave.spawnGroup = group;
			wave.spawnSets.Add(new SpawnSet { prefab = enemy, instancesPerSpawn = 2 });
			wave.finishAfterSecs = 1f;
			wave.OnWaveFinished += () => finished++;
			// Waves finish one second after their condition is met, and each straggler is given
			// two seconds.
			segment = Build.Add<SimpleAttackWaveSegment>(Build.Object("Segment"), "waves", new List<AttackWave> { wave }, "maxTimePerStraggler", 2f,
				"desiredPosition", Build.Object("Start").transform);
			segment.panel.AddOutputSlot("Next", Build.Object("After").AddComponent<InterfaceScreen>());
			segment.onDeactivated += s => ends.Add(Time.time);
			Build.Add<Spaghetti.StateMachineRunner>(Build.Object("Flow"), "entry", segment);
		});
		List<Combatant> spawned = new List<Combatant>();
		// Subscribed after Load but before any step, so every spawn is recorded.
		wave.OnSpawned += go => spawned.Add(go.GetComponent<Combatant>());
		while(Time.time < 2f) Host.Step();
		// The first enemy is killed at about two seconds, which starts the two-second straggler
		// time.
		spawned[0].GetComponent<CharacterStatus>().DoHarm(new DamageInfo(DamageType.melee, 0f) { instantKill = true });
		while(Time.time < 5f) Host.Step();
		// Kill at 2 plus the 2-second straggler time puts the single deactivation near 4.
		Assert.InRange(Assert.Single(ends), 3.9f, 4.1f);
		// The == comparison is Unity's, which is true for a destroyed object, so this checks the
		// straggler was removed.
		Assert.True(spawned[1] == null);
		Assert.Equal(1, finished);
	}

	[Fact]
	public void AWaveWithoutAFlockManagerFinishesOnlyWhenAllItsMembersSpawnedAndDiedAndAgainWhenRestarted()
	{
		Host.Reset();
		AttackWave wave = new AttackWave();
		int finished = 0;
		Host.Load(() =>
		{
			Build.Tagged("CombatantRegistration").AddComponent<CombatantRegistration>();
			GameObject enemy = Body("Enemy", Entity.Type.ENEMY);
			Host.MakePrefab(enemy);
			wave.spawnGroup = Build.Object("Group").AddComponent<SpawnGroup>();
			Build.Object("A", wave.spawnGroup.transform, Vector3.right);
			Build.Object("B", wave.spawnGroup.transform, -Vector3.right);
			wave.spawnSets.Add(new SpawnSet { prefab = enemy, instancesPerSpawn = 2 });
			wave.OnWaveFinished += () => finished++;
		});
		List<CharacterStatus> spawned = new List<CharacterStatus>();
		wave.OnSpawned += go => spawned.Add(go.GetComponent<CharacterStatus>());
		System.Action<int> killAndWait = i =>
		{
			spawned[i].DoHarm(new DamageInfo(DamageType.melee, 0f) { instantKill = true });
			// Ten steps give the death time to reach the wave before finished is checked.
			for(int frame = 0; frame < 10; frame++) Host.Step();
		};
		for(int run = 1; run <= 2; run++)
		{
			wave.StartWave();
			wave.DoSpawn();
			Host.Step();
			// spawned keeps growing across runs, so run 1 kills indices 0 and 1 and run 2 kills 2
			// and 3.
			killAndWait(2 * run - 2);
			Assert.Equal(run - 1, finished);
			killAndWait(2 * run - 1);
			Assert.Equal(run, finished);
		}
	}

	[Fact]
	public void TheBossSubtypeFightingAFriendlyTakesScreenshotsOnlyWhileTheSegmentIsActive()
	{
		Host.Reset();
		InterfaceScreen segment = null;
		Combatant player = null, soldier = null, boss = null;
		Host.Load(() =>
		{
			Build.Tagged("CombatantRegistration").AddComponent<CombatantRegistration>();
			Build.Object("Screenshots").AddComponent<ScreenshotTaker>();
			segment = Build.Object("Segment").AddComponent<InterfaceScreen>();
			// Both chances are 1, so every qualifying hit should produce a screenshot.
			Build.Add<TakeEnemyScreenshot>(segment.gameObject, "initialChance", 1f, "repeatChance", 1f);
			segment.panel.AddOutputSlot("Next", Build.Object("After").AddComponent<InterfaceScreen>());
			Build.Add<Spaghetti.StateMachineRunner>(Build.Object("Flow"), "entry", segment);
			player = Body("Player", Entity.Type.FRIENDLY).GetComponent<Combatant>();
			soldier = Body("Soldier", Entity.Type.ENEMY).GetComponent<Combatant>();
			boss = Body("Boss", Entity.Type.ENEMY, Entity.SubType.ARTEMISIA).GetComponent<Combatant>();
		});
		System.Action<Combatant, Combatant> hit = (damager, victim) =>
			GameEvents.Invoke(new DamageEvent(new DamageInfo(DamageType.melee, 1f) { damager = damager, victim = victim }));
		// This hit comes before the first step, and the empty check below shows it produced no
		// screenshot.
		hit(boss, player);
		Host.Step();
		hit(soldier, player);
		hit(player, soldier);
		Assert.Empty(Host.screenshots);
		hit(boss, player);
		hit(player, boss);
		// Hits in both directions between the boss and the friendly each add a screenshot, both
		// named BOSS_1.png.
		Assert.Equal(new[] { "BOSS_1.png", "BOSS_1.png" }, Host.screenshots);
		// Leaving the segment through its Next slot stops screenshots, so the later hit adds none.
		segment.SendEvent("Next");
		hit(boss, player);
		Assert.Equal(2, Host.screenshots.Count);
	}
}
