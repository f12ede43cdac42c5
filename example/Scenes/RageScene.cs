// Scene "rage": the level's navmesh, the player (with Rage and the rage attack) and three enemies from the enemy prefab
// (with RageTargetInfo), the HUD's rage bar, indicator and button, and an intro segment that disallows rage (job 8).
// The log tells the rage events, deaths, the HUD's values, and the rage target's marks.
using Spaghetti;
using UnityEngine;
using B = Build;

public static class RageScene
{
	public static void Build()
	{
		NavMeshPrefab.Build();
		Transform player = PlayerPrefab.Spawn(new Vector3(-5f, 0f, -5f));
		player.gameObject.AddComponent<EnemyAttackPermissions>();
		B.Add<AICombatControl>(B.Object("AICombatControl"), "positionCount", 2).tag = "AICombatControl";
		FlockCreator flock = B.Object("FlockManager").AddComponent<FlockCreator>();
		flock.tag = "FlockManager";
		GameObject group = B.Object("SpawnGroup");
		B.Object("SpawnPoint 1", group.transform, new Vector3(-5f, 0f, -2f));
		B.Object("SpawnPoint 2", group.transform, new Vector3(-3f, 0f, 0f));
		B.Object("SpawnPoint 3", group.transform, new Vector3(-7f, 0f, 0f));
		B.Add<TestSpawnGroup>(group, "spawnGroup", group.AddComponent<SpawnGroup>(), "prefabToSpawn", EnemyPrefab.Build(), "flock", flock, "numberToSpawn", 3);

		// Flow: a 4 s intro that disallows rage, then the battle.
		GameObject intro = B.Object("Intro");
		GenericCutscene cutscene = B.Add<GenericCutscene>(intro, "duration", 4f);
		intro.AddComponent<DisallowRageDuringSegment>();
		InterfaceScreen battle = B.Object("Battle").AddComponent<InterfaceScreen>();
		cutscene.panel.AddOutputSlot("Next", battle);
		B.Add<StateMachineRunner>(B.Object("Flow"), "entry", cutscene);

		// HUD: the eased bar, the available indicator over it, and the rage button.
		GameObject bar = B.Object("RageBar");
		UIProgressBar barProgress = bar.AddComponent<UIProgressBar>();
		bar.AddComponent<RageUpdater>();
		GameObject overlay = B.Object("RageAvailable", bar.transform);
		UIProgressBar overlayProgress = overlay.AddComponent<UIProgressBar>();
		overlay.AddComponent<RageAvailableIndicator>();
		GameObject button = B.Object("RageButton");
		button.AddComponent<UIProgressBar>();
		UISprite foreground = B.Object("Foreground", button.transform).AddComponent<UISprite>();
		UISprite icon = B.Object("Icon", button.transform).AddComponent<UISprite>();
		B.Add<RageButtonUpdater>(button, "normalGraphics", B.Object("Normal", button.transform),
			"rageGraphics", B.Object("Raging", button.transform), "foreground", foreground, "icon", icon,
			"sendButtonEvent", button.AddComponent<SendButtonEvent>());

		B.Add<RageLog>(B.Object("RageLog"), "bar", barProgress, "overlay", overlayProgress, "button", foreground, "icon", icon,
			"sendButtonEvent", button.GetComponent<SendButtonEvent>());
	}

	/// <summary>Logs the rage events and deaths, the rage target's marks when they change, and the HUD's values every 4 frames while they change.</summary>
	public class RageLog : MonoBehaviour
	{
		[SerializeField] private UIProgressBar bar;
		[SerializeField] private UIProgressBar overlay;
		[SerializeField] private UISprite button;
		[SerializeField] private UISprite icon;
		[SerializeField] private SendButtonEvent sendButtonEvent;
		private RageTargetInfo target;
		private string lastHud;
		private string lastTarget;

		private void OnEnable()
		{
			GameEvents.Subscribe<RageChangedEvent>(OnChanged);
			GameEvents.Subscribe<Rage.RageBecameAvailableEvent>(OnAvailable);
			GameEvents.Subscribe<Rage.RageBecameUnavailableEvent>(OnUnavailable);
			GameEvents.Subscribe<RageDeniedEvent>(OnDenied);
			GameEvents.Subscribe<Rage.RageActivatedEvent>(OnActivated);
			GameEvents.Subscribe<Rage.RageDeactivatedEvent>(OnDeactivated);
			GameEvents.Subscribe<DeathEvent>(OnDeath);
		}

		private void OnDisable()
		{
			GameEvents.Unsubscribe<RageChangedEvent>(OnChanged);
			GameEvents.Unsubscribe<Rage.RageBecameAvailableEvent>(OnAvailable);
			GameEvents.Unsubscribe<Rage.RageBecameUnavailableEvent>(OnUnavailable);
			GameEvents.Unsubscribe<RageDeniedEvent>(OnDenied);
			GameEvents.Unsubscribe<Rage.RageActivatedEvent>(OnActivated);
			GameEvents.Unsubscribe<Rage.RageDeactivatedEvent>(OnDeactivated);
			GameEvents.Unsubscribe<DeathEvent>(OnDeath);
		}

		private void OnChanged(RageChangedEvent e) { Debug.Log("rage " + e.percentage.ToString("0.00")); }
		private void OnAvailable(Rage.RageBecameAvailableEvent e) { Debug.Log("rage available"); }
		private void OnUnavailable(Rage.RageBecameUnavailableEvent e) { Debug.Log("rage unavailable"); }
		private void OnDenied(RageDeniedEvent e) { Debug.Log("rage denied"); }
		private void OnDeactivated(Rage.RageDeactivatedEvent e) { Debug.Log("rage attack over"); }
		private void OnDeath(DeathEvent e) { Debug.Log(e.damageInfo.victim.name + " died"); }

		private void OnActivated(Rage.RageActivatedEvent e)
		{
			Debug.Log("rage attack " + e.attackType + " by " + e.attacker.name + " on " + e.target.name + " at " + e.targetPosition);
			target = e.target.GetComponent<RageTargetInfo>();
		}

		private void LateUpdate()
		{
			if(target != null)
			{
				CharacterStatus status = target.GetComponent<CharacterStatus>();
				string line = "rage target " + target.name + ": marked " + target.IsRageTarget + ", invulnerable " + status.invulnerable
					+ ", dead man walking " + target.IsDeadManWalking + ", " + status.gameStatus;
				if(line != lastTarget) Debug.Log(lastTarget = line);
			}
			string hud = string.Format("hud: bar {0:0.00} overlay {1:0.0} button {2} {3:0.0} icon {4:0.0}", bar.primaryProgress, overlay.overlayColor.a,
				sendButtonEvent.rageActive ? "raging" : "normal", button.alpha, icon.alpha);
			if(Time.frameCount % 4 == 0 && hud != lastHud) Debug.Log(lastHud = hud);
		}
	}
}
