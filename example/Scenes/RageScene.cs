// Scene "rage": the player with Rage and the rage attack, enemies with RageTargetInfo, the HUD's rage bar, indicator and button,
// and an intro segment that disallows rage (job 8).
using Spaghetti;
using UnityEngine;

public static class RageScene
{
	public static void Build()
	{
		// Flow: a 4 s intro that disallows rage, then the battle.
		GameObject intro = global::Build.Object("Intro");
		GenericCutscene cutscene = global::Build.Add<GenericCutscene>(intro, "duration", 4f);
		intro.AddComponent<DisallowRageDuringSegment>();
		InterfaceScreen battle = global::Build.Object("Battle").AddComponent<InterfaceScreen>();
		cutscene.panel.AddOutputSlot("Next", battle);
		global::Build.Add<StateMachineRunner>(global::Build.Object("Flow"), "entry", cutscene);

		// HUD: the eased bar, the available indicator over it, and the rage button.
		GameObject bar = global::Build.Object("RageBar");
		UIProgressBar barProgress = bar.AddComponent<UIProgressBar>();
		bar.AddComponent<RageUpdater>();
		GameObject overlay = global::Build.Object("RageAvailable", bar.transform);
		UIProgressBar overlayProgress = overlay.AddComponent<UIProgressBar>();
		overlay.AddComponent<RageAvailableIndicator>();
		GameObject button = global::Build.Object("RageButton");
		button.AddComponent<UIProgressBar>();
		UISprite foreground = global::Build.Object("Foreground", button.transform).AddComponent<UISprite>();
		UISprite icon = global::Build.Object("Icon", button.transform).AddComponent<UISprite>();
		global::Build.Add<RageButtonUpdater>(button, "normalGraphics", global::Build.Object("Normal", button.transform),
			"rageGraphics", global::Build.Object("Raging", button.transform), "foreground", foreground, "icon", icon,
			"sendButtonEvent", button.AddComponent<SendButtonEvent>());

		global::Build.Add<RageLog>(global::Build.Object("RageLog"), "bar", barProgress, "overlay", overlayProgress, "button", foreground, "icon", icon);
	}

	/// <summary>Logs the rage events, deaths, and the HUD's values every 5 frames while they change.</summary>
	public class RageLog : MonoBehaviour
	{
		[SerializeField] private UIProgressBar bar;
		[SerializeField] private UIProgressBar overlay;
		[SerializeField] private UISprite button;
		[SerializeField] private UISprite icon;
		private string last;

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
		private void OnActivated(Rage.RageActivatedEvent e) { Debug.Log("rage attack " + e.attackType + " on " + e.target.name); }
		private void OnDeactivated(Rage.RageDeactivatedEvent e) { Debug.Log("rage attack over"); }
		private void OnDeath(DeathEvent e) { Debug.Log(e.damageInfo.victim.name + " died"); }

		private void Update()
		{
			string line = string.Format("hud: bar {0:0.00} overlay {1:0.0} button {2:0.0} icon {3:0.0}", bar.primaryProgress, overlay.overlayColor.a, button.alpha, icon.alpha);
			if(Time.frameCount % 5 == 0 && line != last) Debug.Log(last = line);
		}
	}
}
