using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class AITests
{
	[Fact]
	public void EnemiesPathTakeTurnsHangBackAreBlockedReactToHitsAndHeadForTheLedgeEdge()
	{
		List<string> log = PlayerTests.Run("ai", "285 hold LeftShift", "465 release LeftShift", "500 hold Space", "501 release Space", "540 hold D", "540 hold S",
			"570 release S", "570 release D", "600 hold D", "600 hold W", "625 release W", "660 release D", "720 hold A", "780 release A");

		Assert.Equal(3, log.Where(l => l.Contains(" is on North-west")).Select(l => l.Split(' ')[2]).Distinct().Count());
		Assert.DoesNotContain(log, l => l.Contains(" is on Ledge"));
		List<string> attackers = log.Where(l => l.EndsWith(" attacks Player(Clone)")).Select(l => l.Split(' ')[2]).ToList();
		Assert.Equal(2, attackers.Distinct().Count());
		for(int i = 1; i < attackers.Count; i++) Assert.NotEqual(attackers[i - 1], attackers[i]);
		// Each attack animates once: a clip faded out after its end does not start again.
		Assert.Equal(attackers.Count, log.Count(l => l.Contains(" animates attack")));
		Assert.Contains(log, l => l.Contains(" does WaitAtRangedPosition"));
		Assert.Contains(log, l => l.Contains(" does WaitAtHangBackRange"));
		Assert.Contains(log, l => l.Contains(" does FallBackToHangBackRange"));
		// The blocked hits cost no health; the player reacts, slides and the camera shakes.
		Assert.Contains("249: player hit by enemy 0: Success, health 90", log);
		Assert.Equal(4, log.Count(l => l.EndsWith(": Blocked, health 90")));
		Assert.Contains("307: player plays: block_hit, block", log);
		Assert.Contains("310: player slides: (-5.0, 0.0, 4.5)", log);
		Assert.Contains(log, l => l.StartsWith("307: camera system: ") && !l.EndsWith("(0.0, 8.0, -8.0)"));
		Assert.Contains("447: player's attacker: enemy 0", log);
		Assert.Contains("509: enemy 1 animates gethit2 at (-5.0, 6.7)", log);
		// On the ledge the player is out of reach: all go for its edge, then give up; back down, they take it up again.
		Assert.Equal(3, log.Count(l => l.StartsWith("616: ") && l.Contains(" does MoveToClosestEdge")));
		Assert.Equal(3, log.Count(l => l.StartsWith("669: ") && l.Contains(" targets nobody")));
		Assert.Equal(3, log.Count(l => l.StartsWith("791: ") && l.Contains(" targets Player(Clone)")));
		// Behaviours are validated while an enemy has no target (before its first, after giving up) without error.
		Assert.DoesNotContain(log, l => l.Contains(": Error: "));
	}

	[Fact]
	public void VariantEnemiesReactByHitSideMoveInDirectionAndChooseBetweenPlayerAndAlly()
	{
		List<string> log = PlayerTests.Run("targets", "160 wait");

		// The ally's flames hit enemy 0 (west of it, facing north) from its right and enemy 1 (east of it) from its left.
		Assert.Contains("21: enemy 0 animates gethit_right1 at (-6.8, -7.3)", log);
		Assert.Contains("21: enemy 1 animates gethit_left1 at (-3.2, -7.3)", log);
		Assert.Contains("1: enemy 0 does AI_B_MoveInDirection at (-7.0, -8.9)", log);
		Assert.Contains("123: enemy 0 does MoveToAttackTarget at (-5.6, 1.1)", log);
		Assert.Contains("156: enemy 0 does MoveToBackRow at (-5.3, 3.1)", log);
		// Near the ally the variants take it; the dogpile on it sends enemy 3 to the player, enemy 4 to the ally; nearer the player the variants switch.
		Assert.Contains("2: enemy 1 targets Ally at (-3.0, -8.8)", log);
		Assert.Contains("3: enemy 3 targets Player(Clone) at (8.0, -5.0)", log);
		Assert.Contains("3: enemy 4 targets Ally at (5.0, -8.0)", log);
		Assert.Contains("124: enemy 0 targets Player(Clone) at (-5.6, 1.1)", log);
	}

	private static GameObject Entity(string name, float x, float z, int faction = 0)
	{
		GameObject go = Build.Object(name, null, new Vector3(x, 0f, z));
		NavigationEntity navigation = go.AddComponent<NavigationEntity>();
		Entity entity = new Entity();
		entity.faction = faction;
		Build.Add<Combatant>(go, "entity", entity, "navigationEntity", navigation);
		Build.Add<CharacterStatus>(go, "characterEvents", go.AddComponent<CharacterEvents>());
		return go;
	}

	[Fact]
	public void PathingLineTurnsAwayFromTheClosedLedgeAndKeepsOffIt()
	{
		Host.Reset();
		GameObject traveller = null, target = null;
		Host.Load(() =>
		{
			NavMeshPrefab.Build();
			traveller = Build.Object("Traveller", null, new Vector3(5f, 0f, -2f));
			traveller.AddComponent<NavigationEntity>();
			target = Build.Object("Target", null, new Vector3(-2f, 0f, 5f));
			target.AddComponent<NavigationEntity>();
		});
		Host.Step();
		AI_I_Pathing pathing = Build.Add<AI_I_Pathing>(traveller, "navigationEntity", traveller.GetComponent<NavigationEntity>());
		NavigationEntity from = traveller.GetComponent<NavigationEntity>(), to = target.GetComponent<NavigationEntity>();
		List<IAStarNode> path = AStar.GetPath(from.currentPolygon, to.currentPolygon, from);
		Assert.Equal(new[] { "South-east", "South-west", "North-west" }, path.Select(n => ((NavigationPolygon)n).name));
		// The straight line to the target crosses the ledge, so the line heads for the next polygon's centre instead.
		Assert.Equal(new Vector3(-5f, 0f, -5f), pathing.GetLine(path, from, to).destination);
		Assert.False(pathing.IsReachable(new Vector3(5f, 0f, 5f)));
		Assert.True(pathing.IsReachable(new Vector3(-5f, 0f, 5f)));
		// A move off the mesh ends just inside its border.
		Assert.InRange(from.CalculateClampedVector(new Vector3(6f, 0f, 0f)).x, 4.8f, 4.99f);
	}

	[Theory]
	[InlineData(false, 1f, 0f, "Near")]
	[InlineData(true, 1f, 0f, "Far")]
	[InlineData(false, 0.1f, 0f, "Far")]
	[InlineData(false, 1f, 5f, "Far")]
	public void TargetInterestFollowsDistanceReachAttractionAndDogpile(bool nearOnLedge, float nearAttraction, float othersThreat, string chosen)
	{
		Host.Reset();
		GameObject near = null, enemy = null;
		Host.Load(() =>
		{
			NavMeshPrefab.Build();
			Build.Tagged("CombatantRegistration").AddComponent<CombatantRegistration>();
			near = Entity("Near", nearOnLedge ? 2f : -2f, 2f);
			Host.SetField(near.GetComponent<Combatant>(), "attractionLevel", nearAttraction);
			Entity("Far", -8f, -8f);
			enemy = Entity("Enemy", -2f, -2f, 1);
			enemy.AddComponent<CharacterRoot>();
			enemy.AddComponent<TargetInfo>();
			Build.Add<AI_I_WeightedTargetFinding>(enemy, "combatant", enemy.GetComponent<Combatant>(), "navigationEntity", enemy.GetComponent<NavigationEntity>(),
				"pathing", Build.Add<AI_I_Pathing>(enemy, "navigationEntity", enemy.GetComponent<NavigationEntity>()),
				"modifiers", new List<TargetFindingModifier> { enemy.AddComponent<AttractionModifier>(), enemy.AddComponent<DogpileModifier>() });
		});
		GameObject other = Entity("Other", -9f, 9f, 1);
		Host.SetField(other.GetComponent<Combatant>(), "threatLevel", othersThreat);
		near.GetComponent<Combatant>().RegisterAsAttacker(other.GetComponent<Combatant>());
		Host.Step();
		Host.Step();
		Assert.Equal(chosen, enemy.GetComponent<TargetInfo>().mainTarget.name);
	}

	[Theory]
	[InlineData(0.5f, true, "AI_B_Melee_FallBackToHangBackRange")]
	[InlineData(1.2f, true, "AI_B_Melee_AttackTarget")]
	[InlineData(3f, true, "AI_B_Melee_MoveToAttackRange")]
	[InlineData(3f, false, "AI_B_Melee_MoveToRangedPosition")]
	public void RangesAndTheTurnPickTheBehaviour(float distance, bool hasTurn, string behaviour)
	{
		GameObject enemy = null;
		Host.Reset();
		Host.Load(() =>
		{
			NavMeshPrefab.Build();
			PlayerPrefab.Spawn(new Vector3(-5f, 0f, 5f)).gameObject.AddComponent<EnemyAttackPermissions>();
			Build.Tagged("AICombatControl").AddComponent<AICombatControl>();
			enemy = (GameObject)Object.Instantiate(EnemyPrefab.Build(), new Vector3(-5f, 0f, 5f - distance), Quaternion.identity);
		});
		Host.Step();
		if(hasTurn) Object.FindObjectOfType<AICombatControl>().RegisterAtRange(enemy.GetComponent<NavigationEntity>());
		Host.Step();
		Host.Step();
		Assert.Equal(behaviour, enemy.GetComponentInChildren<AI_StatePrioritizer>().currentState.GetType().Name);
	}
}
