/*
 * Checks the combat scene end to end. PlayerTests.Run plays a script of frame-numbered key actions
 * and returns the log as lines stamped with their frame, and most tests look for exact lines in
 * that log. The last two tests work differently: they load the scene through Load, step Host by
 * hand and call CombatDamageCollider.GetHit through Hit. Load resets Host and Status before each
 * build and reassigns the static player and enemy fields.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CombatTests
{
	/// <summary>
	/// The log of the shared run. It stays null until a test first reads Fight.
	/// </summary>
	private static List<string> fight;

	/// <summary>The combat scene's fight: a shield bash, then four sword attacks that kill the enemy.</summary>
	private static List<string> Fight
	{
		// The ?? means the scripted run happens once per test process, so every test that reads
		// Fight checks the same lines. Each script entry is a frame, an action and a key.
		get { return fight = fight ?? PlayerTests.Run("combat", "10 hold E", "11 release E", "40 hold Space", "41 release Space",
			"70 hold Space", "71 release Space", "100 hold Space", "101 release Space", "130 hold Space", "131 release Space"); }
	}

	[Fact]
	public void AttackInputPlaysTheChainedAttacksAndTheLethalWeaponHitsOncePerSwing()
	{
		Assert.Contains("11: player plays: shieldbash", Fight);
		Assert.Contains("16: DamageEvent: Enemy(Clone) hit by Player(Clone), shield Success 5, health 95", Fight);
		Assert.Contains("41: player plays: attack1", Fight);
		Assert.Contains("45: lethal: Sword", Fight);
		Assert.Contains("46: DamageEvent: Enemy(Clone) hit by Player(Clone), melee Success 25, health 70", Fight);
		// An empty name after "lethal:" means no weapon is lethal by frame 51. The sword's lethal
		// window therefore began at 45 and closed before 51, which fits the single sword hit
		// logged at 46.
		Assert.Contains("51: lethal: ", Fight);
		Assert.Contains("55: player plays: attack1_tail", Fight);
		Assert.Contains("71: player plays: attack2", Fight);
		Assert.Contains("101: player plays: attack3", Fight);
		// Presses 30 frames apart (41, 71, 101) step the chain through attack1, attack2 and
		// attack3. The press at 131 comes after attack3 and starts again at attack1.
		Assert.Contains("131: player plays: attack1", Fight);
		// The bash takes 5, three swings take 25 each and the last is logged as 20: 100 − 5 − 25 −
		// 25 − 25 − 20 = 0 at frame 136. That gives five damage events.
		Assert.Equal(5, Fight.FindAll(l => l.Contains(": DamageEvent: ")).Count);
	}

	[Fact]
	public void AtZeroHealthTheEnemyDiesBleedsSoundsFadesAndIsCleanedUp()
	{
		Assert.Contains("46: Blood(Clone) at (0.0, 1.3, 1.5)", Fight);
		Assert.Contains("46: sound: #2 impact.wav at (0.0, 0.0, 1.5)", Fight);
		Assert.Contains("136: DamageEvent: Enemy(Clone) hit by Player(Clone), melee Success 20, health 0", Fight);
		Assert.Contains("136: DeathEvent: Enemy(Clone) died", Fight);
		Assert.Contains("136: enemy: dead, hurt collider off", Fight);
		Assert.Contains("136: sound: #5 impact.wav at (0.0, 0.0, 1.5)", Fight);
		// The enemy dies at 136, its alpha is down to 0.5 by 181 (45 frames later), and it is
		// cleaned up at 198 (62 frames after death).
		Assert.Contains("181: enemy alpha: 0.5", Fight);
		Assert.Contains("198: enemy: cleaned up", Fight);
	}

	[Fact]
	public void AnEnemyWithARagdollIsReplacedByItAtDeathAndItGlows()
	{
		// Holding S over frames 5 to 12 comes before the swings. The asserts then expect the enemy
		// behind, at z −2.5, to be the one replaced by a ragdoll, which is red at 113 and white by
		// 116.
		List<string> log = PlayerTests.Run("combat", "5 hold S", "12 release S", "30 hold Space", "31 release Space", "55 hold Space", "56 release Space",
			"80 hold Space", "81 release Space", "105 hold Space", "106 release Space");
		Assert.Contains("111: Ragdoll(Clone) at (0.0, 0.0, -2.5)", log);
		Assert.Contains("113: enemy behind: replaced", log);
		Assert.Contains("113: ragdoll colour: RGBA(1.000, 0.000, 0.000, 1.000)", log);
		Assert.Contains("116: ragdoll colour: RGBA(1.000, 1.000, 1.000, 1.000)", log);
	}

	[Fact]
	public void AnAttackAfterTheChainWindowStartsTheChainAgain()
	{
		// Presses 50 frames apart both start attack1. The Fight run's 30-frame gaps instead move
		// on to attack2, which is what "after the chain window" refers to.
		List<string> log = PlayerTests.Run("combat", "10 hold Space", "11 release Space", "60 hold Space", "61 release Space");
		Assert.Contains("11: player plays: attack1", log);
		Assert.Contains("61: player plays: attack1", log);
	}

	[Fact]
	public void ABashPressedDuringASwingIsIgnoredSoLaterSwingsAndBashesHit()
	{
		List<string> log = PlayerTests.Run("combat", "30 hold Space", "31 release Space", "35 hold E", "36 release E", "120 hold Space", "121 release Space",
			"200 hold E", "201 release E");
		// Only a bash logged at frame 36 is ruled out here, that is, one started by the E press
		// that lands inside the swing begun at 31.
		Assert.DoesNotContain(log, l => l.Contains("shieldbash") && l.StartsWith("36: "));
		Assert.Contains("41: lethal: ", log);
		// 100 − 25 − 25 = 50 after the two swings. The later bash then takes 5, giving 45. Those
		// totals hold only if the ignored bash did no damage.
		Assert.Contains(log, l => l.StartsWith("126: DamageEvent: ") && l.EndsWith("melee Success 25, health 50"));
		Assert.Contains(log, l => l.StartsWith("206: DamageEvent: ") && l.EndsWith("shield Success 5, health 45"));
	}

	[Fact]
	public void DamageOverTimeBurnsWhileLethalAndInsideAnImmortalDiesOnlyToAnInstantKillAndFakesHitTheirOpponent()
	{
		List<string> log = PlayerTests.Run("combat", PlayerTests.InputFile("dot"));
		Assert.Contains("24: DamageEvent: FakeB hit by nobody, melee Success 10, health 90", log);
		Assert.Contains("55: DamageEvent: FakeA hit by nobody, melee Success 10, health 90", log);
		// The Burner's hits come 31 frames apart (40 and 71, then 115 and 146). Health goes 40 →
		// 25 → 10 → 0, and a burn at 146 does 0 damage without a death. Only the DeathEvent at 200
		// counts, hence Assert.Single.
		Assert.Contains("40: DamageEvent: Dummy hit by Burner, melee Success 15, health 25", log);
		Assert.Contains("71: DamageEvent: Dummy hit by Burner, melee Success 15, health 10", log);
		Assert.Contains("115: DamageEvent: Dummy hit by Burner, melee Success 10, health 0", log);
		Assert.Contains("146: DamageEvent: Dummy hit by Burner, melee Success 0, health 0", log);
		Assert.Contains("200: DeathEvent: Dummy died", log);
		Assert.Equal(7, log.FindAll(l => l.Contains(": DamageEvent: ")).Count);
		Assert.Single(log, l => l.Contains(": DeathEvent: "));
		Assert.DoesNotContain(log, l => l.StartsWith("85: "));
	}

	[Fact]
	public void ThePlayersAttackTargetsAreTheEnemiesInFrontOfIt()
	{
		Assert.Contains("1: player's attack targets: enemy True, enemy behind False", Fight);
	}

	[Fact]
	public void ADamageOverTimeTargetLeavingAndComingBackWithinAnIntervalIsBurntByOneLoop()
	{
		List<string> log = PlayerTests.Run("combat", "10 tap Fight", "80 move Dummy 8 0 4", "90 move Dummy 8 0 0");
		// The dummy leaves at 80 and is back at 90. It is hit at once at 90 and then every 31
		// frames (121, 152), so the interval restarts at 90 rather than continuing from 71, which
		// would give 102. It also gets only one hit per interval, so coming back does not start a
		// second burn.
		Assert.Equal(new[] { "40", "71", "90", "121", "152" }, log.FindAll(l => l.Contains(": DamageEvent: Dummy hit by Burner")).ConvertAll(l => l.Split(':')[0]));
	}

	/// <summary>
	/// Shared by Load, Hit and the direct tests. Each Load overwrites them with the objects of the
	/// freshly built scene.
	/// </summary>
	private static GameObject player, enemy;

	private static CombatDamageCollider Load()
	{
		Host.Reset();
		Status.Reset();
		Host.Load(CombatScene.Build);
		player = GameObject.FindWithTag("Player");
		enemy = Object.FindObjectOfType<CleanUpAfterDeath>().gameObject;
		// Ten frames are stepped before returning, so the scene has run before a test starts
		// hitting. The result is the player's hurt collider that Hit sends damage to.
		for(int i = 0; i < 10; i++) Host.Step();
		return player.GetComponentInChildren<CombatDamageCollider>();
	}

	private static DamageInfo Hit(CombatDamageCollider hurt, bool instantKill)
	{
		// Every hit is a 10-point melee hit with 1 unit of pushback, credited to the enemy's
		// Combatant. Only instantKill differs between calls.
		return hurt.GetHit(new DamageInfo(DamageType.melee, 10f) { damager = enemy.GetComponent<Combatant>(), pushbackDistance = 1f, instantKill = instantKill });
	}

	[Fact]
	public void ABlockingPlayerBlocksTheHitKeepsItsHealthSlidesBackAndKnowsTheAttacker()
	{
		CombatDamageCollider hurt = Load();
		// An awarenessChance of 1 removes chance from the block. LeftShift is then held for three
		// frames before the enemy tells the player its attack started.
		Host.SetField(player.GetComponent<BlockInfo>(), "awarenessChance", 1f);
		Host.SetKey(KeyCode.LeftShift, true);
		for(int i = 0; i < 3; i++) Host.Step();
		enemy.GetComponent<CharacterEvents>().OnAttackStarted(player.GetComponent<Combatant>());
		Assert.Equal(DamageResult.Blocked, Hit(hurt, false).damageResult);
		Assert.Equal(100f, player.GetComponent<CharacterStatus>().health);
		Assert.Equal(enemy.GetComponent<Combatant>(), player.GetComponent<BlockInfo>().CurrentAttacker);
		// The assert only needs the camera system to have left (0, 8, −8) after the blocked hit.
		Assert.NotEqual(new Vector3(0f, 8f, -8f), GameObject.FindWithTag("CameraSystem").transform.position);
		for(int i = 0; i < 5; i++) Host.Step();
		Assert.True(player.GetComponentInChildren<Animation>().IsPlaying("block_hit"));
		// The player ends one unit back along −z. That matches the pushbackDistance of 1 that Hit
		// sets.
		Assert.Equal(new Vector3(0f, 0f, -1f), player.transform.position);
	}

	[Fact]
	public void InvulnerableKeepsHealthAHitInTheGraceTimeIsIgnoredAndAnInstantKillPassesBlockAndInvulnerability()
	{
		CombatDamageCollider hurt = Load();
		CharacterStatus status = player.GetComponent<CharacterStatus>();
		status.RequestInvulnerable(status);
		// While invulnerable, a normal hit still reports Success but leaves health at 100, as the
		// next asserts show.
		Assert.Equal(DamageResult.Success, Hit(hurt, false).damageResult);
		// An instant kill straight after the first hit is Ignored, because it falls inside the
		// grace time.
		Assert.Equal(DamageResult.Ignored, Hit(hurt, true).damageResult);
		Assert.Equal(100f, status.health);
		Host.SetKey(KeyCode.LeftShift, true);
		for(int i = 0; i < 7; i++) Host.Step();
		// After seven frames of holding block, the instant kill passes both the block and the
		// invulnerability and kills the player.
		Assert.Equal(DamageResult.Success, Hit(hurt, true).damageResult);
		Assert.Equal(CharacterGameStatus.dead, status.gameStatus);
	}
}
