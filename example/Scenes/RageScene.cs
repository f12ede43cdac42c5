// Scene "rage": the level's navmesh, the player (with Rage and the rage attack) and three enemies from the enemy prefab
// (with RageTargetInfo), the HUD's rage bar, indicator and button, a button that hides and shows the bar, and an intro
// segment that disallows rage (job 8).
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
		EnemyPrefab.Spawn(EnemyPrefab.Build(), new Vector3(-5f, 0f, -2f), new Vector3(-3f, 0f, 0f), new Vector3(-7f, 0f, 0f));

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
		B.Button("HudButton", null, () => bar.SetActive(!bar.activeSelf)).transform.position = new Vector3(0f, -50f, 0f); // hides and shows the bar; out of the world's way
		GameObject button = B.Object("RageButton");
		button.AddComponent<UIProgressBar>();
		UISprite foreground = B.Object("Foreground", button.transform).AddComponent<UISprite>();
		UISprite icon = B.Object("Icon", button.transform).AddComponent<UISprite>();
		B.Add<RageButtonUpdater>(button, "normalGraphics", B.Object("Normal", button.transform),
			"rageGraphics", B.Object("Raging", button.transform), "foreground", foreground, "icon", icon,
			"sendButtonEvent", button.AddComponent<SendButtonEvent>());

		GameObject logObject = B.Object("RageLog");
		RageLog log = B.Add<RageLog>(logObject, "bar", barProgress, "overlay", overlayProgress, "button", foreground, "icon", icon,
			"sendButtonEvent", button.GetComponent<SendButtonEvent>());
		logObject.AddComponent<EventLog>().On<RageChangedEvent>(e => "rage " + e.percentage.ToString("0.00"))
			.On<Rage.RageBecameAvailableEvent>(e => "rage available").On<Rage.RageBecameUnavailableEvent>(e => "rage unavailable")
			.On<RageDeniedEvent>(e => "rage denied").On<Rage.RageDeactivatedEvent>(e => "rage attack over").On<DeathEvent>(e => e.damageInfo.victim.name + " died")
			.On<Rage.RageActivatedEvent>(e =>
			{
				log.target = e.target.GetComponent<RageTargetInfo>();
				return "rage attack " + e.attackType + " by " + e.attacker.name + " on " + e.target.name + " at " + e.targetPosition;
			});
	}

	/// <summary>Logs the rage target's marks when they change, and the HUD's values every 4 frames while they change.</summary>
	public class RageLog : MonoBehaviour
	{
		[SerializeField] private UIProgressBar bar;
		[SerializeField] private UIProgressBar overlay;
		[SerializeField] private UISprite button;
		[SerializeField] private UISprite icon;
		[SerializeField] private SendButtonEvent sendButtonEvent;
		public RageTargetInfo target;
		private string lastHud;
		private string lastTarget;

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
