/*
 * Tests Rage on a lone player loaded by WithRage, whose EventLog turns rage events into short
 * lines that are collected in events. It then tests Rage in the rage scene through
 * PlayerTests.Run. Hit raises a DamageEvent with a chosen damager, result and instant-kill flag,
 * so each case can be checked on its own.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RageTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so each test starts with an empty list.
	/// </summary>
	private readonly List<string> events = new List<string>();

	/// <summary>Loads a lone player with Rage (full at 30 damage) and records the rage events (the log's lines) while test runs.</summary>
	private void WithRage(Action<Rage, Combatant> test)
	{
		Host.Reset();
		Rage rage = null;
		Combatant player = null;
		Host.Load(() =>
		{
			GameObject go = Build.Object("Player");
			player = go.AddComponent<Combatant>();
			go.AddComponent<CharacterStatus>();
			rage = Build.Add<Rage>(go, "fullRage", 30f);
			Build.Object("Log").AddComponent<EventLog>().On<RageChangedEvent>(e => "changed " + e.percentage).On<Rage.RageBecameAvailableEvent>(e => "available")
				.On<Rage.RageBecameUnavailableEvent>(e => "unavailable").On<RageDeniedEvent>(e => "denied");
		});
		// The writer is set after Load, so only lines written while the test body runs are kept.
		Host.logWriter = l => events.Add(l.Substring(l.IndexOf(' ') + 1));
		try
		{
			test(rage, player);
		}
		finally
		{
			// Runs even when an assertion fails, so a failing test leaves no writer or scene
			// behind.
			Host.logWriter = Console.WriteLine;
			Host.Reset();
		}
	}

	private static void Hit(Combatant damager, float damage, DamageResult result = DamageResult.Success, bool instantKill = false)
	{
		DamageInfo info = new DamageInfo(DamageType.melee, damage);
		info.effectiveDamage = damage;
		info.damager = damager;
		info.damageResult = result;
		info.instantKill = instantKill;
		GameEvents.Invoke(new DamageEvent(info));
	}

	[Fact]
	public void OnlyTheOwnersLandedHitsFillRageAndFullRageRaisesNoMoreChanges()
	{
		WithRage((rage, player) =>
		{
			Hit(player, 15f);
			Hit(null, 15f);
			Hit(player, 15f, DamageResult.Blocked);
			Hit(player, 15f, DamageResult.Success, true);
			Hit(player, 20f);
			Hit(player, 5f);
			// 15 of 30 gives 0.5. The hits with no damager, the blocked hit and the instant kill
			// add nothing. 20 more would make 35, which shows as 1 and available, and the last 5
			// raises no change.
			Assert.Equal(new[] { "changed 0.5", "changed 1", "available" }, events);
		});
	}

	[Fact]
	public void RageStaysUnavailableWhileAnyRequesterDisallowsIt()
	{
		WithRage((rage, player) =>
		{
			object segment = new object(), cutscene = new object();
			GameEvents.Invoke(new Rage.RageAllowEvent(segment, false));
			GameEvents.Invoke(new Rage.RageAllowEvent(cutscene, false));
			// The second deny from the same requester counts once: a single allow from cutscene
			// releases it.
			GameEvents.Invoke(new Rage.RageAllowEvent(cutscene, false));
			Hit(player, 30f);
			Assert.False(rage.Request(player));
			GameEvents.Invoke(new Rage.RageAllowEvent(cutscene, true));
			Assert.False(rage.Request(player));
			GameEvents.Invoke(new Rage.RageAllowEvent(segment, true));
			Assert.True(rage.Request(player));
			Assert.False(rage.Request(null));
			// Requests fail while either requester disallows rage. The last allow makes rage
			// available, and a null requester is still denied.
			Assert.Equal(new[] { "changed 1", "denied", "denied", "available", "denied" }, events);
		});
	}

	[Fact]
	public void InfiniteRageRefillsAtOnceAndAfterEachRageAttack()
	{
		WithRage((rage, player) =>
		{
			rage.InfiniteRage = true;
			rage.Activate(player, Rage.RageAttackType.Behead, new DamageInfo(DamageType.melee, 10f));
			rage.InfiniteRage = false;
			rage.Activate(player, Rage.RageAttackType.Behead, new DamageInfo(DamageType.melee, 10f));
			// The refill shows as full and available; with infinite rage off, the next attack
			// empties it.
			Assert.Equal(new[] { "changed 1", "available", "changed 0", "unavailable" }, events);
		});
	}

	[Fact]
	public void SwordHitsFillRageAndTheRageKeyKillsTheTargetOnceTheIntroAllowsIt()
	{
		List<string> log = PlayerTests.Run("rage", PlayerTests.InputFile("rage"));
		// The filter keeps rage lines except attack and target lines, and adds the enemy's death;
		// the first request, at 11, is denied before any hit.
		Assert.Equal(new[] { "11: rage denied", "29: rage 0.25", "46: rage 0.50", "66: rage 0.75", "66: rage 1.00", "101: rage denied",
			"123: rage available", "201: rage 0.00", "201: rage unavailable", "247: Enemy(Clone) died", "247: rage attack over" },
			log.FindAll(l => l.Contains(": rage ") && !l.Contains("attack B") && !l.Contains("target") || l.StartsWith("247: Enemy")));
		// The bar was hidden and shown again before the hits (14, 18): the bar and its indicator still follow rage.
		Assert.Contains("36: hud: bar 0.22 overlay 0.0 button normal 0.1 icon 1.0", log);
		// At full rage the button shows as raging.
		Assert.Contains("128: hud: bar 1.00 overlay 0.8 button raging 0.1 icon 1.0", log);
		Assert.Contains("201: rage target Enemy(Clone): marked True, invulnerable True, dead man walking False, active", log);
		Assert.Contains("247: rage target Enemy(Clone): marked False, invulnerable False, dead man walking True, dead", log);
		Assert.Contains("212: hud: bar 0.00 overlay 0.0 button normal 0.4 icon 1.0", log);
		// Raging is shown on more than three lines whose number starts with 1.
		Assert.True(log.FindAll(l => l.StartsWith("1") && l.Contains("button raging")).Count > 3);
	}
}
