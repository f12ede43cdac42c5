/*
 * Provides the Cheats tab of the debug menu, plus keys for skipping cutscenes (O), winning
 * instantly (P) and requesting a boss screenshot ([). Toggles live in local fields, so they can be
 * set before a player exists. Every two seconds a coroutine looks for the player spawner; once a
 * player instance is found, it pushes the invincibility, infinite rage and forced rage attack
 * settings onto that player's components. After that, button presses write changes directly to the
 * cached components.
 */
using UnityEngine;
using System.Collections;

public class DebugCheatComponent : DebugMenuComponent
{
	private bool invincible;
	private bool infiniteRage;
	private bool overrideRageAttack;
	private int overrideRageAttackIndex;

	private FpsCounter _fpsCounter;
	/// <summary>
	/// Tied to whether an FpsCounter component exists. Setting true adds one to this object,
	/// setting false destroys it, and setting the current value does nothing.
	/// </summary>
	private bool drawFPSCounter
	{
		get { return _fpsCounter != null; }
		set
		{
			if(drawFPSCounter != value)
			{
				if(_fpsCounter)
				{
					Destroy(_fpsCounter);
				}
				else
				{
					_fpsCounter = gameObject.AddComponent<FpsCounter>();
				}
			}
		}
	}

	private PlayerSpawner playerSpawner;

	private CharacterStatus status;
	private Rage rage;
	private A_RageAttack rageAttack;

	private Vector2 scroll;

	private void Start()
	{
		TabName = "Cheats";

		// Started by name so that OnDestroy can stop it with the same name.
		StartCoroutine("SlowUpdate");
	}

	private void OnDestroy()
	{
		StopCoroutine("SlowUpdate");
	}

	private void Update()
	{
		if(Input.GetKeyDown(KeyCode.O))
			GenericCutscene.DebugSkip = true;

		if(Input.GetKeyDown(KeyCode.P))
			GameScreen.DebugWin = true;

		if(Input.GetKeyDown(KeyCode.LeftBracket))
			GameEvents.Invoke(new ScreenshotRequestEvent(ScreenshotRequestEvent.Type.BOSS));
	}

	IEnumerator SlowUpdate()
	{
		while(true)
		{
			// The lookup repeats only while status is unset. If the player has no CharacterStatus,
			// status stays null and the whole lookup runs again on the next tick.
			if(status == null)
			{
				playerSpawner = Hierarchy.GetComponentWithTag<PlayerSpawner>("PlayerSpawner");
				if(playerSpawner != null && playerSpawner.playerInstance != null)
				{
					SetStatus();
					SetInfiniteRage();
					SetRageOverride();
				}
			}

	
			yield return new WaitForSeconds(2f);
		}
	}

	public override void DrawGUI()
	{
		scroll = GUILayout.BeginScrollView(scroll);

		DrawInvincible();
		DrawInfiniteRage();
		DrawHideHUD();
		DrawRageOverride();
		DrawSkipCutscene();
		DrawInstantWin();
		DrawFPSCounter();

		GUILayout.EndScrollView();
	}

	private void SetStatus()
	{
		status = playerSpawner.playerInstance.GetComponentInChildren<CharacterStatus>();
		if(status != null)
			status.invulnerable = invincible;
	}

	private void DrawInvincible()
	{
		// The flag flips even without a player, and SetStatus applies it once the player is found.
		if(GUILayout.Button("Invincible " + (invincible ? "ON" : "OFF"), GUILayout.MinHeight(80)))
		{
			invincible = !invincible;
			if(status != null)
				status.invulnerable = invincible;
		}
	}

	private void DrawHideHUD()
	{
		if(GUILayout.Button("Hide HUD " + (UIPanel.hideUI ? "ON" : "OFF"), GUILayout.MinHeight(80)))
		{
			UIPanel.hideUI = !UIPanel.hideUI;
		}
	}

	private void SetInfiniteRage()
	{
		rage = playerSpawner.playerInstance.GetComponentInChildren<Rage>();
		if(rage != null)
			rage.InfiniteRage = infiniteRage;
	}

	private void DrawInfiniteRage()
	{
		if(GUILayout.Button("Infinite Rage " + (infiniteRage ? "ON" : "OFF"), GUILayout.MinHeight(80)))
		{
			infiniteRage = !infiniteRage;
			if(rage != null)
				rage.InfiniteRage = infiniteRage;
		}
	}

	private void SetRageOverride()
	{
		rageAttack = playerSpawner.playerInstance.GetComponentInChildren<A_RageAttack>();
		if(rageAttack != null)
		{
			// Brings an index chosen before the player existed into the range of available
			// attacks, using Math.MathMod with the attack count.
			overrideRageAttackIndex = Math.MathMod(overrideRageAttackIndex, rageAttack.RageAttackCount);
			rageAttack.ForceRageIndex = overrideRageAttackIndex;
			rageAttack.ForceRageEnabled = overrideRageAttack;
		}
	}

	private void DrawRageOverride()
	{
		GUILayout.BeginHorizontal();

		if(GUILayout.Button("<<", GUILayout.MinHeight(80)))
		{
			overrideRageAttackIndex--;
			if(rageAttack != null)
			{
				overrideRageAttackIndex = Math.MathMod(overrideRageAttackIndex, rageAttack.RageAttackCount);
				rageAttack.ForceRageIndex = overrideRageAttackIndex;
			}
			else
			{
				// With no rage attack to bound it, only negative values are clamped to 0. The ">>"
				// button can raise the index freely until SetRageOverride wraps it.
				overrideRageAttackIndex = Mathf.Max(0, overrideRageAttackIndex);
			}
		}

		// The label shows the index only while forcing is on.
		if(GUILayout.Button("Force Special Move " + (overrideRageAttack ? ("ON : " + overrideRageAttackIndex) : "OFF")
			, GUILayout.MinHeight(80)))
		{
			overrideRageAttack = !overrideRageAttack;
			if(rageAttack != null)
				rageAttack.ForceRageEnabled = overrideRageAttack;
		}

		if(GUILayout.Button(">>", GUILayout.MinHeight(80)))
		{
			overrideRageAttackIndex++;
			if(rageAttack != null)
			{
				overrideRageAttackIndex = Math.MathMod(overrideRageAttackIndex, rageAttack.RageAttackCount);
				rageAttack.ForceRageIndex = overrideRageAttackIndex;
			}
		}

		GUILayout.EndHorizontal();
	}

	private void DrawSkipCutscene()
	{
		if(GUILayout.Button("Skip cutscene", GUILayout.MinHeight(80)))
		{
			GenericCutscene.DebugSkip = true;
		}
	}

	private void DrawInstantWin()
	{
		if(GUILayout.Button("Instant win", GUILayout.MinHeight(80)))
		{
			GameScreen.DebugWin = true;
		}
	}

	private void DrawFPSCounter()
	{
		if(GUILayout.Button("FPS counter " + (drawFPSCounter ? "ON" : "OFF"), GUILayout.MinHeight(80)))
		{
			drawFPSCounter = !drawFPSCounter;
		}
	}
}
