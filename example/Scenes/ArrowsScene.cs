// Scene "arrows": arrow rain (job 11). A segment with ArrowRain, a cutscene with ArrowRainInCutscene and a timer ask one
// launcher for volleys; its aim zones lie on the player (following it), a soldier, a wooden target, open ground and water.
using System.Collections.Generic;
using Spaghetti;
using UnityEngine;
using B = Build;

public static class ArrowsScene
{
	/// <summary>
	/// These are layer indices. The arrow linecast mask is 1&lt;&lt;8 | 1&lt;&lt;9 | 1&lt;&lt;10 =
	/// 1792, and the splash mask is 1&lt;&lt;4 = 16.
	/// </summary>
	public const int Water = 4, Ground = 8, Wood = 9, Body = 10;
	/// <summary>
	/// Range clears this list and Sound fills it, so SoundLog logs only blasts of arrow sounds.
	/// </summary>
	private static readonly List<AudioAsset> sounds = new List<AudioAsset>();

	public static void Build()
	{
		// Resetting the count makes arrow numbering start at 1 on every build.
		ArrowWatch.count = 0;
		// Level gets the arrow-ready player prefab and leaves a "Terrain" ground, which Range
		// needs.
		PlayerSpawner spawner = PlayerPrefab.Level(Player());
		GameObject hud = B.Tagged("HUDManager");
		ControlSelector selector = hud.AddComponent<ControlSelector>();
		hud.AddComponent<MouseHider>();
		Status.Watch("HUD controls", () => selector.type);
		Status.Watch("cursor shown", () => Screen.showCursor);
		GameObject soldier = B.Object("Soldier", null, new Vector3(-2f, 0f, 0f));
		CharacterEvents events = soldier.AddComponent<CharacterEvents>();
		B.Add<CharacterStatus>(soldier, "characterEvents", events);
		B.Add<Combatant>(soldier, "entity", new Entity { type = Entity.Type.ENEMY, faction = 1 });
		B.Add<CapsuleCollider>(soldier, "center", Vector3.up);
		B.Add<CombatDamageCollider>(soldier, "characterEvents", events);
		// The soldier sits on the Body layer so that the arrows' linecast mask includes it.
		soldier.layer = Body;
		soldier.AddComponent<ArrowRainInfo>();
		Watch("Soldier", () => soldier.transform);
		// The player instance is null until it spawns, and Watch then reports "-".
		Watch("Player", () => spawner.playerInstance);
		Status.scene = () => spawner.playerInstance != null ? "player at " + spawner.playerInstance.position : "";
		// true makes every arrow carry ArrowWatch. The soldier's extra aim zone goes under the
		// same aimZonesRoot as the zones from Range.
		ArrowLauncher launcher = Range(true);
		B.Add<ArrowAimZone>(B.Object("On soldier", launcher.aimZonesRoot.transform, new Vector3(-2f, 1f, 0f)), "_radius", 0.3f);
		// This asks the launcher for a volley every 11 s, alongside the segment and the cutscene.
		B.Add<TestArrowRainSpawn>(launcher.gameObject, "launcher", launcher, "interval", 11f);
		// ArrowRain and ArrowRainInCutscene share this one list, so both fire the same launcher.
		List<ArrowLauncher> launchers = new List<ArrowLauncher> { launcher };

		GameObject flow = B.Object("Flow");
		// The segment has no waves and ends 7 s after starting. It switches to the archery HUD,
		// hides the mouse, and wants the player at (-6,0,0).
		SimpleAttackWaveSegment segment = B.Add<SimpleAttackWaveSegment>(B.Object("Rain segment", flow.transform),
			"waves", new List<AttackWave>(), "completionDelay", 7f, "toggleToArcheryHUD", true, "hideMouseInThisPhase", true,
			"desiredPosition", B.Object("Player start", flow.transform, new Vector3(-6f, 0f, 0f)).transform);
		B.Add<ArrowRain>(segment.gameObject, "playableSegment", segment, "minimumInterval", 5f, "initialOffset", 1f, "maxDeviation", 1f, "launchers", launchers);
		GenericCutscene cutscene = B.Add<GenericCutscene>(B.Object("Rain cutscene", flow.transform), "duration", 11f);
		B.Add<ArrowRainInCutscene>(cutscene.gameObject, "cutscene", cutscene, "initialOffset", 1f, "launchers", launchers);
		ExitScreen exit = B.Object("Exit", flow.transform).AddComponent<ExitScreen>();
		// The flow runs segment, then cutscene, then exit, each through its "Next" slot, and the
		// runner enters at the segment.
		segment.panel.AddOutputSlot("Next", cutscene);
		cutscene.panel.AddOutputSlot("Next", exit);
		foreach(InterfaceScreen screen in new InterfaceScreen[] { segment, cutscene, exit }) screen.onActivated += s => Debug.Log(s.name + " starts");
		B.Add<StateMachineRunner>(flow, "entry", segment);
	}

	/// <summary>The player prefab, its hurt collider on the layer arrows hit, with an ArrowRainInfo.</summary>
	public static GameObject Player()
	{
		GameObject player = PlayerPrefab.Build();
		// The path comes from Body's children. The hurt collider, rather than the root, goes on
		// the layer that arrows test.
		player.transform.Find("Model/HurtCollider").gameObject.layer = Body;
		player.AddComponent<ArrowRainInfo>();
		return player;
	}

	/// <summary>The level's ground on the layer arrows hit, water, a wooden target and a launcher whose aim zones lie on the
	/// player (following it), the target, open ground and water; the sounds played and volleys started are logged, and each arrow if asked.</summary>
	public static ArrowLauncher Range(bool watchArrows)
	{
		// FindWithTag returns null if PlayerPrefab.Level has not run, and the layer assignment
		// then throws.
		GameObject.FindWithTag("Terrain").layer = Ground;
		// The list is cleared before Arrow registers its sounds, so a second build does not keep
		// the old assets.
		sounds.Clear();
		// The water is a trigger, so it stays off the linecast mask and is reached only by the
		// splash layer test.
		Solid("Water", Water, new Vector3(10f, 0f, 0f), new Vector3(6f, 1f, 20f)).isTrigger = true;
		// The target is 2 units tall and centred at y 1, so it stands from the ground up to y 2.
		Solid("Wooden target", Wood, new Vector3(2f, 1f, 0f), new Vector3(0.6f, 2f, 0.6f));
		GameObject zones = B.Object("Aim zones");
		// The player zone moves with the player; the ground zone keeps ArrowAimZone's default
		// radius.
		B.Add<ArrowAimZone>(B.Object("On player", zones.transform), "_radius", 0.3f).gameObject.AddComponent<ArrowAimZoneFollowPlayer>();
		B.Add<ArrowAimZone>(B.Object("On target", zones.transform, new Vector3(2f, 1f, 0f)), "_radius", 0.2f);
		B.Add<ArrowAimZone>(B.Object("On ground", zones.transform, new Vector3(-10f, 0f, 3f)));
		B.Add<ArrowAimZone>(B.Object("On water", zones.transform, new Vector3(10f, 0f, 0f)), "_radius", 1.5f);
		GameObject log = B.Object("Log");
		log.AddComponent<SoundLog>();
		log.AddComponent<EventLog>().On<ArrowRainStart>(e => "volley starts from " + e.Launcher.name);
		GameObject launcher = B.Object("Launcher", null, new Vector3(0f, 1f, -25f));
		// The linear curve maps 0.5 to 0.5. Volleys space their arrows between 0.1 and 0.4 apart.
		return B.Add<ArrowLauncher>(launcher, "arrowPrefab", Arrow(watchArrows), "aimZonesRoot", zones,
			"arrowDistributionCurve", new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f)), "minInterval", 0.1f, "maxInterval", 0.4f,
			"leftmostSpawn", B.Object("Left", launcher.transform, new Vector3(-12f, 1f, -25f)).transform,
			"rightmostSpawn", B.Object("Right", launcher.transform, new Vector3(12f, 1f, -25f)).transform);
	}

	private static BoxCollider Solid(string name, int layer, Vector3 center, Vector3 size)
	{
		GameObject go = B.Object(name, null, center);
		go.layer = layer;
		return B.Add<BoxCollider>(go, "size", size);
	}

	/// <summary>Logs a character's health and whether its ArrowRainInfo reports a rain, once it is there.</summary>
	public static void Watch(string name, System.Func<Transform> character)
	{
		// The cast to object lets the health value and the "-" string share one conditional
		// expression. character() is called again on every read, so it follows the spawn.
		Status.Watch(name + " health", () => character() != null ? (object)character().GetComponent<CharacterStatus>().health : "-");
		Status.Watch(name + " notices a rain", () => character() == null ? "-"
			: character().GetComponent<ArrowRainInfo>().ArrowRainInProgress ? "yes, from " + character().GetComponent<ArrowRainInfo>().LaunchPosition : "no");
	}

	/// <summary>The arrow prefab: flight, linecast hits, impact, fly-by sound and splash.</summary>
	private static GameObject Arrow(bool watch)
	{
		GameObject arrow = B.Object("Arrow");
		GameObject mesh = B.Object("Mesh", arrow.transform);
		Renderer renderer = B.Add<Renderer>(mesh, "_sharedMaterial", new Material((Shader)null));
		arrow.AddComponent<TrailRenderer>();
		arrow.AddComponent<Projectile>();
		arrow.AddComponent<ProjectileVerticalMovement>();
		// The arrow's own layer doesn't matter here; only the ground, wood and body layers stop
		// it.
		ProjectileLineHitTest hitTest = B.Add<ProjectileLineHitTest>(arrow, "linecastMask", (LayerMask)(1 << Ground | 1 << Wood | 1 << Body));
		Weapon weapon = B.Add<Weapon>(arrow, "damage", new DamageInfo(DamageType.melee, 25f));
		B.Add<ProjectileImpact>(arrow, "lineHitTest", hitTest, "weapon", weapon, "renderers", new Renderer[] { renderer },
			"cleanupTime", 1f, "parentOnHit", true, "fleshSounds", new List<AudioAsset> { Sound("flesh") }, "woodSounds", new List<AudioAsset> { Sound("wood") });
		B.Add<ArrowSound>(arrow, "flySounds", new List<AudioAsset> { Sound("fly-by") }, "playDistance", 8f);
		GameObject splash = B.Object("Splash");
		Host.MakePrefab(splash);
		B.Add<SplashOnImpact>(arrow, "impactSplash", splash, "waterLayer", (LayerMask)(1 << Water), "splashSFX", Sound("splash"));
		B.Add<SphereCollider>(arrow, "radius", 0.1f, "isTrigger", true);
		// ArrowWatch is added before MakePrefab so that every instance carries it.
		if(watch) arrow.AddComponent<ArrowWatch>();
		Host.MakePrefab(arrow);
		return arrow;
	}

	private static AudioAsset Sound(string name)
	{
		AudioAsset sound = new AudioAsset();
		sound.name = name;
		// Registering each asset here is what lets SoundLog pick out arrow sounds from all blasts.
		sounds.Add(sound);
		return sound;
	}

	/// <summary>Logs the arrows' sounds played.</summary>
	public class SoundLog : MonoBehaviour
	{
		private int played;

		private void OnEnable()
		{
			// Clearing the list on enable lines the played index, starting at 0, up with the first
			// blast.
			AudioPlayer.blasts.Clear();
		}

		private void LateUpdate()
		{
			// played carries over between frames, so each blast is checked and logged once.
			for(; played < AudioPlayer.blasts.Count; played++)
			{
				if(sounds.Contains(AudioPlayer.blasts[played].Key)) Debug.Log("sound " + AudioPlayer.blasts[played].Key.name + " at " + AudioPlayer.blasts[played].Value);
			}
		}
	}

	/// <summary>Logs an arrow's launch, the top of its arc, what it hit and where it stuck, its fading and removal.</summary>
	public class ArrowWatch : MonoBehaviour
	{
		public static int count;
		private int number;
		private float top = float.NegativeInfinity;
		private bool flying = true;
		private bool fading;

		private void Start()
		{
			// Numbers follow Start order and begin at 1 after the reset in Build.
			number = ++count;
			Debug.Log("arrow " + number + " launched at " + transform.position);
		}

		private void LateUpdate()
		{
			// Updating the top every frame gives the arc's highest y before the landing is logged.
			top = Mathf.Max(top, transform.position.y);
			// The projectile component disappearing marks the landing; flying makes this log
			// happen once.
			if(flying && GetComponent<Projectile>() == null)
			{
				flying = false;
				Debug.Log("arrow " + number + " down at " + transform.position + " after an arc up to y " + top.ToString("0.0")
					+ (transform.parent != null ? ", stuck in " + transform.parent.name : ""));
			}
			Renderer mesh = transform.Find("Mesh").GetComponent<Renderer>();
			// The trail switching off marks the start of fading, which is logged once with the
			// mesh alpha. The "Mesh" child must exist, since it is looked up every frame.
			if(!fading && !GetComponent<TrailRenderer>().enabled)
			{
				fading = true;
				Debug.Log("arrow " + number + " fading: trail off, alpha " + mesh.sharedMaterial.color.a.ToString("0.00"));
			}
		}

		private void OnDestroy()
		{
			// The alpha is logged only for arrows that were seen fading.
			Debug.Log("arrow " + number + " removed" + (fading ? ", alpha " + transform.Find("Mesh").GetComponent<Renderer>().sharedMaterial.color.a.ToString("0.00") : ""));
		}
	}
}
