// The game's enemy prefab: the character body (status, events, navigation, mover, animation, weapon and hurt
// colliders), its infos and actions, and the AI_StatePrioritizer with the melee behaviours in priority order.
using System.Collections.Generic;
using UnityEngine;
using B = Build;

public static class EnemyPrefab
{
	/// <summary>Builds the enemy and makes it a prefab asset.</summary>
	public static GameObject Build()
	{
		GameObject enemy = B.Object("Enemy");
		enemy.AddComponent<CharacterRoot>();
		CharacterEvents events = enemy.AddComponent<CharacterEvents>();
		NavigationEntity navigation = B.Add<NavigationEntity>(enemy, "isActive", true);
		B.Add<CharacterMoverCC>(enemy, "characterController", enemy.AddComponent<CharacterController>(), "navigationEntity", navigation);
		Entity entity = new Entity();
		entity.faction = 1;
		entity.type = Entity.Type.ENEMY;
		Combatant combatant = B.Add<Combatant>(enemy, "entity", entity, "navigationEntity", navigation);
		B.Add<CharacterStatus>(enemy, "characterEvents", events, "maxHealth", 50f, "health", 50f);
		enemy.AddComponent<CharacterSoundEffects>();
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

		// Body: animation with the weapon's clip events, weapon and hurt colliders
		GameObject model = B.Object("Model", enemy.transform);
		Animation animation = model.AddComponent<Animation>();
		foreach(string loop in new[] { "idle", "walk", "run", "walkback" }) animation.AddClip(Host.MakeClip(loop, 1f, WrapMode.Loop), loop);
		foreach(string attackName in attackMelee.attackAnimations)
		{
			AnimationClip clip = Host.MakeClip(attackName, 1f, WrapMode.Once);
			clip.AddEvent(Event("SetLethal", 0.4f));
			clip.AddEvent(Event("SetUnlethal", 0.7f));
			animation.AddClip(clip, attackName);
		}
		foreach(string hurt in new[] { "gethit1", "gethit2" }) animation.AddClip(Host.MakeClip(hurt, 0.5f, WrapMode.Once), hurt);
		AnimationProperties properties = model.AddComponent<AnimationProperties>();
		List<AnimationEntry> entries = new List<AnimationEntry>();
		foreach(string upper in new[] { "attack1", "attack2", "gethit1", "gethit2" })
		{
			AnimationEntry entry = new AnimationEntry(properties, upper);
			entry.layer = 1;
			entries.Add(entry);
		}
		B.Set(properties, "entries", entries);
		model.AddComponent<MappedAnimation>();
		model.AddComponent<Weapon>();
		B.Add<CapsuleColliderAdder>(model, "center", new Vector3(0f, 1f, 1f), "radius", 0.6f, "height", 0f);
		B.Add<CombatAttackCollider>(model, "weapon", model.GetComponent<Weapon>(), "characterEvents", events, "requiredStates", new List<CharacterState> { order[0] });
		GameObject hurtZone = B.Object("Hurt", enemy.transform);
		B.Add<CapsuleCollider>(hurtZone, "center", new Vector3(0f, 1f, 0f), "radius", 0.4f, "height", 1.8f, "isTrigger", true);
		B.Add<CombatDamageCollider>(hurtZone, "characterEvents", events);
		B.Add<AIMovementAnimation>(enemy, "walkAnimation", "walk", "runAnimation", "run", "idleAnimation", "idle", "walkBackAnimation", "walkback", "allowBackward", true);

		Host.MakePrefab(enemy);
		return enemy;
	}

	private static AnimationEvent Event(string function, float time)
	{
		AnimationEvent evt = new AnimationEvent();
		evt.functionName = function;
		evt.time = time;
		return evt;
	}
}
