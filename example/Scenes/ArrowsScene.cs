// Scene "arrows": arrow rain (job 11). A segment with ArrowRain, a cutscene with ArrowRainInCutscene and a timer ask one
// launcher for volleys; its aim zones lie on the player (following it), a soldier, a wooden target, open ground and water.
using System.Collections.Generic;
using Spaghetti;
using UnityEngine;

public static class ArrowsScene
{
	public const int Water = 4, Ground = 8, Wood = 9, Body = 10;
	private static readonly List<AudioAsset> sounds = new List<AudioAsset>();

	public static void Build()
	{
		ArrowWatch.count = 0;
		PlayerSpawner spawner = PlayerPrefab.Level(Player());
		GameObject hud = Tagged("HUDManager");
		ControlSelector selector = hud.AddComponent<ControlSelector>();
		hud.AddComponent<MouseHider>();
		Status.Watch("HUD controls", () => selector.type);
		Status.Watch("cursor shown", () => Screen.showCursor);
		GameObject soldier = global::Build.Object("Soldier", null, new Vector3(-2f, 0f, 0f));
		CharacterEvents events = soldier.AddComponent<CharacterEvents>();
		global::Build.Add<CharacterStatus>(soldier, "characterEvents", events);
		global::Build.Add<Combatant>(soldier, "entity", new Entity { type = Entity.Type.ENEMY, faction = 1 });
		global::Build.Add<CapsuleCollider>(soldier, "center", Vector3.up);
		global::Build.Add<CombatDamageCollider>(soldier, "characterEvents", events);
		soldier.layer = Body;
		soldier.AddComponent<ArrowRainInfo>();
		Watch("Soldier", () => soldier.transform);
		Watch("Player", () => spawner.playerInstance);
		Status.scene = () => spawner.playerInstance != null ? "player at " + P(spawner.playerInstance.position) : "";
		ArrowLauncher launcher = Range(true);
		global::Build.Add<ArrowAimZone>(global::Build.Object("On soldier", launcher.aimZonesRoot.transform, new Vector3(-2f, 1f, 0f)), "_radius", 0.3f);
		global::Build.Add<TestArrowRainSpawn>(launcher.gameObject, "launcher", launcher, "interval", 11f);
		List<ArrowLauncher> launchers = new List<ArrowLauncher> { launcher };

		GameObject flow = global::Build.Object("Flow");
		SimpleAttackWaveSegment segment = global::Build.Add<SimpleAttackWaveSegment>(global::Build.Object("Rain segment", flow.transform),
			"waves", new List<AttackWave>(), "completionDelay", 7f, "toggleToArcheryHUD", true, "hideMouseInThisPhase", true,
			"desiredPosition", global::Build.Object("Player start", flow.transform, new Vector3(-6f, 0f, 0f)).transform);
		global::Build.Add<ArrowRain>(segment.gameObject, "playableSegment", segment, "minimumInterval", 5f, "initialOffset", 1f, "maxDeviation", 1f, "launchers", launchers);
		GenericCutscene cutscene = global::Build.Add<GenericCutscene>(global::Build.Object("Rain cutscene", flow.transform), "duration", 11f);
		global::Build.Add<ArrowRainInCutscene>(cutscene.gameObject, "cutscene", cutscene, "initialOffset", 1f, "launchers", launchers);
		ExitScreen exit = global::Build.Object("Exit", flow.transform).AddComponent<ExitScreen>();
		segment.panel.AddOutputSlot("Next", cutscene);
		cutscene.panel.AddOutputSlot("Next", exit);
		foreach(InterfaceScreen screen in new InterfaceScreen[] { segment, cutscene, exit }) screen.onActivated += s => Debug.Log(s.name + " starts");
		global::Build.Add<StateMachineRunner>(flow, "entry", segment);
	}

	/// <summary>The player prefab, its hurt collider on the layer arrows hit, with an ArrowRainInfo.</summary>
	public static GameObject Player()
	{
		GameObject player = PlayerPrefab.Build();
		player.transform.Find("Model/HurtCollider").gameObject.layer = Body;
		player.AddComponent<ArrowRainInfo>();
		return player;
	}

	/// <summary>The level's ground on the layer arrows hit, water, a wooden target and a launcher whose aim zones lie on the
	/// player (following it), the target, open ground and water; the sounds played and volleys started are logged, and each arrow if asked.</summary>
	public static ArrowLauncher Range(bool watchArrows)
	{
		GameObject.FindWithTag("Terrain").layer = Ground;
		sounds.Clear();
		Solid("Water", Water, new Vector3(10f, 0f, 0f), new Vector3(6f, 1f, 20f)).isTrigger = true;
		Solid("Wooden target", Wood, new Vector3(2f, 1f, 0f), new Vector3(0.6f, 2f, 0.6f));
		GameObject zones = global::Build.Object("Aim zones");
		global::Build.Add<ArrowAimZone>(global::Build.Object("On player", zones.transform), "_radius", 0.3f).gameObject.AddComponent<ArrowAimZoneFollowPlayer>();
		global::Build.Add<ArrowAimZone>(global::Build.Object("On target", zones.transform, new Vector3(2f, 1f, 0f)), "_radius", 0.2f);
		global::Build.Add<ArrowAimZone>(global::Build.Object("On ground", zones.transform, new Vector3(-10f, 0f, 3f)));
		global::Build.Add<ArrowAimZone>(global::Build.Object("On water", zones.transform, new Vector3(10f, 0f, 0f)), "_radius", 1.5f);
		global::Build.Object("Log").AddComponent<SoundLog>();
		GameObject launcher = global::Build.Object("Launcher", null, new Vector3(0f, 1f, -25f));
		return global::Build.Add<ArrowLauncher>(launcher, "arrowPrefab", Arrow(watchArrows), "aimZonesRoot", zones,
			"arrowDistributionCurve", new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f)), "minInterval", 0.1f, "maxInterval", 0.4f,
			"leftmostSpawn", global::Build.Object("Left", launcher.transform, new Vector3(-12f, 1f, -25f)).transform,
			"rightmostSpawn", global::Build.Object("Right", launcher.transform, new Vector3(12f, 1f, -25f)).transform);
	}

	private static GameObject Tagged(string tag)
	{
		GameObject go = global::Build.Object(tag);
		go.tag = tag;
		return go;
	}

	private static BoxCollider Solid(string name, int layer, Vector3 center, Vector3 size)
	{
		GameObject go = global::Build.Object(name, null, center);
		go.layer = layer;
		return global::Build.Add<BoxCollider>(go, "size", size);
	}

	/// <summary>Logs a character's health and whether its ArrowRainInfo reports a rain, once it is there.</summary>
	public static void Watch(string name, System.Func<Transform> character)
	{
		Status.Watch(name + " health", () => character() != null ? (object)character().GetComponent<CharacterStatus>().health : "-");
		Status.Watch(name + " notices a rain", () => character() == null ? "-"
			: character().GetComponent<ArrowRainInfo>().ArrowRainInProgress ? "yes, from " + P(character().GetComponent<ArrowRainInfo>().LaunchPosition) : "no");
	}

	/// <summary>The arrow prefab: flight, linecast hits, impact, fly-by sound and splash.</summary>
	private static GameObject Arrow(bool watch)
	{
		GameObject arrow = global::Build.Object("Arrow");
		GameObject mesh = global::Build.Object("Mesh", arrow.transform);
		Renderer renderer = global::Build.Add<Renderer>(mesh, "_sharedMaterial", new Material((Shader)null));
		arrow.AddComponent<TrailRenderer>();
		arrow.AddComponent<Projectile>();
		arrow.AddComponent<ProjectileVerticalMovement>();
		ProjectileLineHitTest hitTest = global::Build.Add<ProjectileLineHitTest>(arrow, "linecastMask", (LayerMask)(1 << Ground | 1 << Wood | 1 << Body));
		Weapon weapon = global::Build.Add<Weapon>(arrow, "damage", new DamageInfo(DamageType.melee, 25f));
		global::Build.Add<ProjectileImpact>(arrow, "lineHitTest", hitTest, "weapon", weapon, "renderers", new Renderer[] { renderer },
			"cleanupTime", 1f, "parentOnHit", true, "fleshSounds", new List<AudioAsset> { Sound("flesh") }, "woodSounds", new List<AudioAsset> { Sound("wood") });
		global::Build.Add<ArrowSound>(arrow, "flySounds", new List<AudioAsset> { Sound("fly-by") }, "playDistance", 8f);
		GameObject splash = global::Build.Object("Splash");
		Host.MakePrefab(splash);
		global::Build.Add<SplashOnImpact>(arrow, "impactSplash", splash, "waterLayer", (LayerMask)(1 << Water), "splashSFX", Sound("splash"));
		global::Build.Add<SphereCollider>(arrow, "radius", 0.1f, "isTrigger", true);
		if(watch) arrow.AddComponent<ArrowWatch>();
		Host.MakePrefab(arrow);
		return arrow;
	}

	private static AudioAsset Sound(string name)
	{
		AudioAsset sound = new AudioAsset();
		sound.name = name;
		sounds.Add(sound);
		return sound;
	}

	private static string P(Vector3 v)
	{
		return "(" + v.x.ToString("0.0") + ", " + v.y.ToString("0.0") + ", " + v.z.ToString("0.0") + ")";
	}

	/// <summary>Logs the volleys' starts and the arrows' sounds played.</summary>
	public class SoundLog : MonoBehaviour
	{
		private int played;

		private void OnEnable()
		{
			AudioPlayer.blasts.Clear();
			GameEvents.Subscribe<ArrowRainStart>(OnStart);
		}

		private void OnDisable()
		{
			GameEvents.Unsubscribe<ArrowRainStart>(OnStart);
		}

		private void OnStart(ArrowRainStart e)
		{
			Debug.Log("volley starts from " + e.Launcher.name);
		}

		private void LateUpdate()
		{
			for(; played < AudioPlayer.blasts.Count; played++)
			{
				if(sounds.Contains(AudioPlayer.blasts[played].Key)) Debug.Log("sound " + AudioPlayer.blasts[played].Key.name + " at " + P(AudioPlayer.blasts[played].Value));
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
			number = ++count;
			Debug.Log("arrow " + number + " launched at " + P(transform.position));
		}

		private void LateUpdate()
		{
			top = Mathf.Max(top, transform.position.y);
			if(flying && GetComponent<Projectile>() == null)
			{
				flying = false;
				Debug.Log("arrow " + number + " down at " + P(transform.position) + " after an arc up to y " + top.ToString("0.0")
					+ (transform.parent != null ? ", stuck in " + transform.parent.name : ""));
			}
			Renderer mesh = transform.Find("Mesh").GetComponent<Renderer>();
			if(!fading && !GetComponent<TrailRenderer>().enabled)
			{
				fading = true;
				Debug.Log("arrow " + number + " fading: trail off, alpha " + mesh.sharedMaterial.color.a.ToString("0.00"));
			}
		}

		private void OnDestroy()
		{
			Debug.Log("arrow " + number + " removed" + (fading ? ", alpha " + transform.Find("Mesh").GetComponent<Renderer>().sharedMaterial.color.a.ToString("0.00") : ""));
		}
	}
}
