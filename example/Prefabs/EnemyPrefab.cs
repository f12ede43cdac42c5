// The game's enemy prefab: the fighting body (PlayerPrefab.Body: status, events, navigation, mover, animation, hurt
// collider, impact effects and sounds) with a weapon and cleanup, its infos and actions, and the AI_StatePrioritizer
// with the melee behaviours in priority order.
using System.Collections.Generic;
using UnityEngine;
using B = Build;

public static class EnemyPrefab
{
	/// <summary>Builds the enemy on the fighting body the player has, and makes it a prefab asset.</summary>
	public static GameObject Build()
	{
		GameObject enemy = PlayerPrefab.Body("Enemy", 1, Entity.Type.ENEMY);
		// The AI animates its movement with AIMovementAnimation instead.
		Object.DestroyImmediate(enemy.GetComponent<CharacterMovementAnimation>());
		CharacterEvents events = enemy.GetComponent<CharacterEvents>();
		NavigationEntity navigation = enemy.GetComponent<NavigationEntity>();
		navigation.isActive = true;
		Combatant combatant = enemy.GetComponent<Combatant>();
		B.Add<CleanUpAfterDeath>(enemy, "characterEvents", events, "cleanupTime", 2f, "fadeTime", 1f);
		enemy.AddComponent<TargetInfo>();
		enemy.AddComponent<TravelInfo>();
		enemy.AddComponent<RageTargetInfo>();

		// Infos
		AI_I_Pathing pathing = B.Add<AI_I_Pathing>(enemy, "navigationEntity", navigation);
		RangeDefinition attack = new RangeDefinition();
		attack.rangeType = RangeDefinitionType.Attack;
		attack.minRange = 0.8f;
		attack.sweetRange = 1.2f;
		attack.maxRange = 1.8f;
		B.Add<AI_BI_Ranges>(enemy, "rangeDefinitions", new List<RangeDefinition> { attack });
		RangeObject hangBack = new RangeObject();
		hangBack.minimumRange = 5f;
		hangBack.minSweetRange = 6f;
		hangBack.maxSweetRange = 7f;
		hangBack.maximumRange = 8f;
		AI_I_TestMeleeRange ranger = B.Add<AI_I_TestMeleeRange>(enemy, "meleeRange", hangBack);
		AI_I_MeleeTargeting melee = B.Add<AI_I_MeleeTargeting>(enemy, "navigationEntity", navigation, "characterEvents", events);
		List<TargetFindingModifier> modifiers = new List<TargetFindingModifier> { enemy.AddComponent<AttractionModifier>(), enemy.AddComponent<DogpileModifier>() };
		B.Add<AI_I_WeightedTargetFinding>(enemy, "combatant", combatant, "navigationEntity", navigation, "pathing", pathing, "modifiers", modifiers);

		// Actions
		GameObject actions = B.Object("Actions", enemy.transform);
		actions.AddComponent<AI_A_Travel>();
		actions.AddComponent<A_Rotate>();
		B.Add<A_MoveInDirection>(actions, "moveSpeed", 2.5f);
		AI_A_AttackMelee attackMelee = B.Add<AI_A_AttackMelee>(actions, "characterEvents", events, "waitAfterAttack", 0.3f);
		A_IdleCombat idle = actions.AddComponent<A_IdleCombat>();
		actions.AddComponent<AI_A_GetHit_Simple>();
		actions.AddComponent<AI_A_Grounding>();
		B.Add<AI_A_Flocking>(actions, "navigationEntity", navigation);

		// Behaviours, first valid wins
		GameObject brain = B.Object("Brain", enemy.transform);
		List<CharacterState> order = new List<CharacterState>
		{
			B.Add<AI_B_Melee_AttackTarget>(brain, "attackMelee", attackMelee, "rangeType", RangeDefinitionType.Attack, "meleeTargeting", melee),
			brain.AddComponent<AI_B_Melee_MoveToClosestEdge>(),
			B.Add<AI_B_Melee_MoveToAttackRange>(brain, "combatIdle", idle, "rangeType", RangeDefinitionType.Attack, "meleeTargeting", melee),
			B.Add<AI_B_Melee_MoveToRangedPosition>(brain, "minRange", 0.4f, "maxRange", 1f),
			brain.AddComponent<AI_B_Melee_WaitAtRangedPosition>(),
			B.Add<AI_B_Melee_AdvanceToHangBackRange>(brain, "ranger", ranger, "meleeTargeting", melee),
			B.Add<AI_B_Melee_WaitAtHangBackRange>(brain, "ranger", ranger, "meleeTargeting", melee),
			B.Add<AI_B_Melee_FallBackToHangBackRange>(brain, "ranger", ranger, "meleeTargeting", melee),
			brain.AddComponent<AI_Idle>()
		};
		OrderExecution execution = new OrderExecution();
		B.Set(execution, "_behaviours", order);
		B.Add<AI_StatePrioritizer>(brain, "order", execution);
		B.Add<StateBasedFlocking>(brain, "allowFlockingDisplacementWhenActive", order.GetRange(1, 7));

		// Model: the attack and hit clips on the upper layer, the attacks' events making the weapon lethal
		GameObject model = enemy.transform.Find("Model").gameObject;
		Animation animation = model.GetComponent<Animation>();
		PlayerPrefab.Clips(animation, WrapMode.Loop, 1f, "walkback");
		PlayerPrefab.Clips(animation, WrapMode.Once, 1f, "attack1", "attack2");
		PlayerPrefab.Clips(animation, WrapMode.Once, 0.5f, "gethit1", "gethit2");
		AnimationProperties properties = model.GetComponent<AnimationProperties>();
		List<AnimationEntry> entries = (List<AnimationEntry>)B.Get(properties, "entries");
		foreach(string clip in new[] { "attack1", "attack2" }) entries.Add(PlayerPrefab.Entry(properties, clip, 1, "SetLethal", 0.4f, "SetUnlethal", 0.7f));
		foreach(string clip in new[] { "gethit1", "gethit2" }) entries.Add(PlayerPrefab.Entry(properties, clip, 1));
		model.AddComponent<MappedAnimation>();
		GameObject weapon = B.Object("Weapon", model.transform, new Vector3(0f, 1f, 1f));
		B.Add<CapsuleColliderAdder>(weapon, "radius", 0.6f, "height", 0f);
		B.Add<CombatAttackCollider>(weapon, "weapon", B.Add<Weapon>(weapon, "damage", new DamageInfo(DamageType.melee, 10f) { pushbackDistance = 0.5f }),
			"characterEvents", events, "requiredStates", new List<CharacterState> { order[0] });
		foreach(string key in new[] { "SetLethal", "SetUnlethal" })
		{
			model.GetComponent<AnimationEventsDistributor>().entries.Add(new DistributionDescription(key, new[] { weapon }));
		}
		B.Add<AIMovementAnimation>(enemy, "walkAnimation", "walk", "runAnimation", "run", "idleAnimation", "idle", "walkBackAnimation", "walkback", "allowBackward", true);

		Host.MakePrefab(enemy);
		return enemy;
	}

	/// <summary>The scene parts enemies need: the AICombatControl with two waiting positions and the flock manager.</summary>
	public static FlockCreator Level()
	{
		B.Add<AICombatControl>(B.Tagged("AICombatControl"), "positionCount", 2);
		return B.Tagged("FlockManager").AddComponent<FlockCreator>();
	}

	/// <summary>The level's parts and a group spawning one of the prefab at each point into the flock.</summary>
	public static void Spawn(GameObject prefab, params Vector3[] points)
	{
		FlockCreator flock = Level();
		GameObject group = B.Object("SpawnGroup");
		for(int i = 0; i < points.Length; i++) B.Object("SpawnPoint " + (i + 1), group.transform, points[i]);
		B.Add<TestSpawnGroup>(group, "spawnGroup", group.AddComponent<SpawnGroup>(), "prefabToSpawn", prefab, "flock", flock, "numberToSpawn", points.Length);
	}
}
