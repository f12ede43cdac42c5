// The player as the game's prefab holds it (root, controls, states, actions, model with animation, sword, hurt collider),
// and the scene parts every level has (camera system, InputManager with its touch controls, CombatantRegistration, PlayerSpawner).
using System.Collections.Generic;
using UnityEngine;

public static class PlayerPrefab
{
	/// <summary>Builds the level's shared parts and spawns the player at position the way the game does.</summary>
	public static Transform Spawn(Vector3 position)
	{
		PlayerSpawner spawner = Level();
		return spawner.GetPlayer(global::Build.Object("SpawnPoint", null, position).transform);
	}

	/// <summary>Camera system with the main camera, input, combatant registration and the player spawner holding the prefab.</summary>
	public static PlayerSpawner Level()
	{
		GameObject cameraSystem = global::Build.Object("CameraSystem", null, new Vector3(0f, 8f, -8f));
		cameraSystem.tag = "CameraSystem";
		cameraSystem.AddComponent<CameraShaker>();
		GameObject cam = global::Build.Object("MainCamera", cameraSystem.transform, new Vector3(0f, 8f, -8f));
		cam.tag = "MainCamera";
		cam.transform.rotation = Quaternion.Euler(45f, 0f, 0f);
		cam.AddComponent<Camera>();
		Input();
		global::Build.Object("CombatantRegistration").AddComponent<CombatantRegistration>().tag = "CombatantRegistration";
		GameObject ground = global::Build.Object("Ground", null, new Vector3(0f, -0.5f, 0f));
		ground.tag = "Terrain";
		global::Build.Add<BoxCollider>(ground, "size", new Vector3(100f, 1f, 100f));
		GameObject spawner = global::Build.Object("PlayerSpawner");
		spawner.tag = "PlayerSpawner";
		return global::Build.Add<PlayerSpawner>(spawner, "playerPrefab", Build());
	}

	/// <summary>The InputManager with a joystick bottom-left and the attack, block, rage and shield-bash buttons bottom-right, each drawn.</summary>
	public static InputManager Input()
	{
		GameObject go = global::Build.Object("InputManager");
		go.tag = "InputManager";
		GameObject stick = global::Build.Object("Joystick", go.transform);
		Keyframe[] linear = { new Keyframe(0f, 0f, 1f, 1f), new Keyframe(1f, 1f, 1f, 1f) };
		VirtualJoystick joystick = global::Build.Add<VirtualJoystick>(stick, "horizontalSensitivityCurve", new AnimationCurve(linear), "verticalSensitivityCurve", new AnimationCurve(linear));
		global::Build.Add<VirtualJoystickDisplay>(stick, "joystick", joystick, "backgroundTexture", Texture("stick_back"), "thumbTexture", Texture("stick_thumb"));
		return global::Build.Add<InputManager>(go, "joystick", joystick, "attackButton", Button(go, "Attack", 864f, 608f), "blockButton", Button(go, "Block", 724f, 608f),
			"rageButton", Button(go, "Rage", 864f, 468f), "shieldBashButton", Button(go, "ShieldBash", 724f, 468f));
	}

	private static VirtualButton Button(GameObject parent, string name, float x, float y)
	{
		GameObject go = global::Build.Object(name + "Button", parent.transform);
		VirtualButton button = global::Build.Add<VirtualButton>(go, "screenRectangle", new Rect(x, y, 120f, 120f));
		global::Build.Add<VirtualButtonDisplay>(go, "button", button, "normalTexture", Texture(name + "_up"), "pressedTexture", Texture(name + "_down"));
		return button;
	}

	private static Texture2D Texture(string name)
	{
		Texture2D texture = new Texture2D();
		texture.name = name;
		return texture;
	}

	/// <summary>The player prefab asset: never runs itself; PlayerSpawner instantiates it.</summary>
	public static GameObject Build()
	{
		GameObject root = global::Build.Object("Player");
		root.tag = "Player";
		global::Build.Add<CharacterRoot>(root);
		CharacterEvents events = root.AddComponent<CharacterEvents>();
		Combatant combatant = global::Build.Add<Combatant>(root, "entity", new Entity { faction = 0, type = Entity.Type.FRIENDLY, subType = Entity.SubType.ARTEMISIA });
		global::Build.Add<CharacterStatus>(root, "characterEvents", events);
		NavigationEntity navigation = root.AddComponent<NavigationEntity>();
		combatant.navigationEntity = navigation;
		CharacterController controller = root.AddComponent<CharacterController>();
		global::Build.Add<CharacterMoverCC>(root, "characterController", controller, "navigationEntity", navigation);
		root.AddComponent<SurfaceTagChecker>();
		global::Build.Add<CharacterMovementAnimation>(root, "idleAnimation", "idle", "walkAnimation", "walk", "runAnimation", "run");

		GameObject controls = global::Build.Object("Controls", root.transform);
		global::Build.Add<PlayerInputController>(controls, "player", root);
		TravelControl travel = controls.AddComponent<TravelControl>();
		FacingControl facing = controls.AddComponent<FacingControl>();
		controls.AddComponent<AttackControl>();
		controls.AddComponent<DefenceControl>();
		controls.AddComponent<RageControl>();

		GameObject actions = global::Build.Object("Actions", root.transform);
		actions.AddComponent<A_Walk>();
		actions.AddComponent<A_Rotate>();

		GameObject states = global::Build.Object("States", root.transform);
		BM_Walk walk = global::Build.Add<BM_Walk>(states, "travelControl", travel, "rotationControl", facing);
		OrderExecution order = new OrderExecution();
		order.behaviours.Add(walk);
		global::Build.Add<StateMachine>(states, "order", order);

		GameObject model = global::Build.Object("Model", root.transform);
		Animation animation = model.AddComponent<Animation>();
		animation.AddClip(Host.MakeClip("idle", 2f, WrapMode.Loop), "idle");
		animation.AddClip(Host.MakeClip("walk", 1f, WrapMode.Loop), "walk");
		animation.AddClip(Host.MakeClip("run", 0.7f, WrapMode.Loop), "run");

		GameObject hurt = global::Build.Object("HurtCollider", model.transform);
		global::Build.Add<CapsuleCollider>(hurt, "center", new Vector3(0f, 1f, 0f), "radius", 0.4f, "height", 1.8f, "isTrigger", true);
		global::Build.Add<CombatDamageCollider>(hurt, "characterEvents", events);

		Host.MakePrefab(root);
		return root;
	}
}
