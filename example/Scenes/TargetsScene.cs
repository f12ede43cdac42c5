// Scene "targets": the ai scene with a second target (job 9): an ally of the player's faction, a quarter as attractive
// as the player, ringed by flames (a damage-over-time zone its idle clip lights), and two enemies of a variant of the
// enemy prefab south of it, one either side. The variant reacts to a hit by the side it came from and, in its own order,
// moves in a direction (toward the player, its target transform) past the flames, then to its attack target and to its
// back row. The log adds the ally's health.
using System.Collections.Generic;
using UnityEngine;
using B = Build;

public static class TargetsScene
{
	public static void Build()
	{
		AIScene.Build();
		GameObject ally = PlayerPrefab.Body("Ally", 0, Entity.Type.FRIENDLY);
		B.Set(ally.GetComponent<Combatant>(), "attractionLevel", 0.25f);
		GameObject model = ally.transform.Find("Model").gameObject;
		GameObject flames = B.Object("Flames", model.transform, new Vector3(0f, 1f, 0f));
		B.Add<CapsuleColliderAdder>(flames, "radius", 2f, "height", 0f);
		B.Add<CombatAttackColliderDoT>(flames, "weapon", B.Add<Weapon>(flames, "damage", new DamageInfo(DamageType.melee, 5f)));
		AnimationProperties properties = model.GetComponent<AnimationProperties>();
		((List<AnimationEntry>)B.Get(properties, "entries")).Add(PlayerPrefab.Entry(properties, "idle", 0, "SetLethal", 0f));
		model.GetComponent<AnimationEventsDistributor>().entries.Add(new DistributionDescription("SetLethal", new[] { flames }));
		ally.transform.position = new Vector3(-5f, 0f, -5f);
		Status.Watch("ally health", () => ally.GetComponent<CharacterStatus>().health);

		GameObject variant = Variant();
		foreach(float x in new[] { -7f, -3f })
		{
			GameObject enemy = (GameObject)Object.Instantiate(variant, new Vector3(x, 0f, -9f), Quaternion.identity);
			enemy.GetComponentInChildren<AI_B_MoveInDirection>().target = GameObject.FindWithTag("Player").transform;
		}
	}

	/// <summary>The enemy prefab's variant: directional hit reactions, and an order moving it in a direction, to its attack target and to its back row.</summary>
	private static GameObject Variant()
	{
		GameObject enemy = EnemyPrefab.Build();
		enemy.AddComponent<AIWatch>();
		GameObject actions = enemy.transform.Find("Actions").gameObject;
		Object.DestroyImmediate(actions.GetComponent<AI_A_GetHit_Simple>());
		Animation animation = enemy.GetComponentInChildren<Animation>();
		B.Add<AI_A_GetHitDirectional>(actions, "animation", animation, "hurtAnimationsLeft", new[] { "gethit_left1" }, "hurtAnimationsRight", new[] { "gethit_right1" });
		PlayerPrefab.Clips(animation, WrapMode.Once, 0.5f, "gethit_left1", "gethit_right1");
		AnimationProperties properties = animation.GetComponent<AnimationProperties>();
		List<AnimationEntry> entries = (List<AnimationEntry>)B.Get(properties, "entries");
		foreach(string clip in new[] { "gethit_left1", "gethit_right1" }) entries.Add(PlayerPrefab.Entry(properties, clip, 1));

		GameObject brain = enemy.transform.Find("Brain").gameObject;
		OrderExecution order = new OrderExecution();
		order.behaviours.AddRange(new CharacterState[] { B.Add<AI_B_MoveInDirection>(brain, "moveAction", actions.GetComponent<A_MoveInDirection>(), "minRange", 4f),
			brain.GetComponent<AI_B_Melee_AttackTarget>(), B.Add<AI_B_Melee_MoveToAttackTarget>(brain, "characterEvents", enemy.GetComponent<CharacterEvents>()),
			B.Add<AI_B_Melee_MoveToBackRow>(brain, "rangeType", RangeDefinitionType.Attack, "meleeTargeting", enemy.GetComponent<AI_I_MeleeTargeting>()), brain.GetComponent<AI_Idle>() });
		B.Set(brain.GetComponent<AI_StatePrioritizer>(), "order", order);
		return enemy;
	}
}
