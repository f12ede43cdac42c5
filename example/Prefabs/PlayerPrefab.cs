// The player as the game's prefab holds it (root, controls, states, actions, model with animation, sword, hurt collider),
// and the scene parts every level has (camera system, InputManager with its touch controls, CombatantRegistration, PlayerSpawner).
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using B = Build;

public static class PlayerPrefab
{
	/// <summary>Builds the level's shared parts and spawns the player at position the way the game does.</summary>
	public static Transform Spawn(Vector3 position)
	{
		// Level has to run first so that the spawner exists and holds a freshly built player
		// prefab. The spawn point is a new root object at the given position, and whatever
		// GetPlayer returns for it is passed straight back.
		PlayerSpawner spawner = Level();
		return spawner.GetPlayer(B.Object("SpawnPoint", null, position).transform);
	}

	/// <summary>Camera system with the main camera, input, combatant registration and the player spawner holding the prefab (this one, or a new one).</summary>
	public static PlayerSpawner Level(GameObject playerPrefab = null)
	{
		// The camera system and the camera get the same position, (0,8,-8). Seen from there, a 45°
		// downward pitch looks along (0,-1,1), which meets the origin after 8 units down and 8
		// forward.
		GameObject cameraSystem = B.Tagged("CameraSystem", null, new Vector3(0f, 8f, -8f));
		cameraSystem.AddComponent<CameraShaker>();
		GameObject cam = B.Tagged("MainCamera", cameraSystem.transform, new Vector3(0f, 8f, -8f));
		cam.transform.rotation = Quaternion.Euler(45f, 0f, 0f);
		cam.AddComponent<Camera>();
		Input();
		B.Tagged("CombatantRegistration").AddComponent<CombatantRegistration>();
		// The ground is 1 unit thick and centred at y -0.5, so its top face lies at y 0 across 100
		// by 100. ArrowsScene.Range finds it by the "Terrain" tag and moves it to its own layer,
		// so the tag must stay.
		GameObject ground = B.Object("Ground", null, new Vector3(0f, -0.5f, 0f));
		ground.tag = "Terrain";
		B.Add<BoxCollider>(ground, "size", new Vector3(100f, 1f, 100f));
		// A null playerPrefab means a new one is built here; ArrowsScene passes its own prefab
		// with the arrow-hit layer set.
		return B.Add<PlayerSpawner>(B.Tagged("PlayerSpawner"), "playerPrefab", playerPrefab ?? Build());
	}

	/// <summary>The InputManager with a joystick bottom-left and the attack, block, rage and shield-bash buttons bottom-right, each drawn.</summary>
	public static InputManager Input()
	{
		GameObject go = B.Tagged("InputManager");
		GameObject stick = B.Object("Joystick", go.transform);
		// Both keys have tangents of 1, so each sensitivity curve is the identity: an input of 0.5
		// gives 0.5.
		Keyframe[] linear = { new Keyframe(0f, 0f, 1f, 1f), new Keyframe(1f, 1f, 1f, 1f) };
		VirtualJoystick joystick = B.Add<VirtualJoystick>(stick, "horizontalSensitivityCurve", new AnimationCurve(linear), "verticalSensitivityCurve", new AnimationCurve(linear));
		B.Add<VirtualJoystickDisplay>(stick, "joystick", joystick, "backgroundTexture", Texture("stick_back"), "thumbTexture", Texture("stick_thumb"));
		// The buttons form two columns 140 apart (724 and 864) and two rows 140 apart (468 and
		// 608), so the 120-wide buttons leave 20 units between them.
		return B.Add<InputManager>(go, "joystick", joystick, "attackButton", Button(go, "Attack", 864f, 608f), "blockButton", Button(go, "Block", 724f, 608f),
			"rageButton", Button(go, "Rage", 864f, 468f), "shieldBashButton", Button(go, "ShieldBash", 724f, 468f));
	}

	private static VirtualButton Button(GameObject parent, string name, float x, float y)
	{
		GameObject go = B.Object(name + "Button", parent.transform);
		VirtualButton button = B.Add<VirtualButton>(go, "screenRectangle", new Rect(x, y, 120f, 120f));
		B.Add<VirtualButtonDisplay>(go, "button", button, "normalTexture", Texture(name + "_up"), "pressedTexture", Texture(name + "_down"));
		return button;
	}

	private static Texture2D Texture(string name)
	{
		// Only the name identifies each texture, for example "Attack_up" or "Attack_down" from
		// Button.
		Texture2D texture = new Texture2D();
		texture.name = name;
		return texture;
	}

	/// <summary>The player prefab asset: the body with controls, actions, states, sword and shield; never runs itself, PlayerSpawner instantiates it.</summary>
	public static GameObject Build()
	{
		// Build depends on Body having made the "Model" and "Model/HurtCollider" children. If
		// either is renamed there, Transform.Find returns null and the .gameObject calls below
		// throw.
		GameObject root = Body("Player", 0, Entity.Type.FRIENDLY);
		root.tag = "Player";
		CharacterEvents events = root.GetComponent<CharacterEvents>();
		GameObject model = root.transform.Find("Model").gameObject;

		GameObject controls = B.Object("Controls", root.transform);
		B.Add<PlayerInputController>(controls, "player", root);
		TravelControl travel = controls.AddComponent<TravelControl>();
		FacingControl facing = controls.AddComponent<FacingControl>();
		AttackControl attack = controls.AddComponent<AttackControl>();
		DefenceControl defence = controls.AddComponent<DefenceControl>();
		controls.AddComponent<RageControl>();
		root.AddComponent<TargetInfo>();
		// This uses the Combatant that Body added to the root, together with the facing control
		// made just above.
		PlayerTargetFinding targeting = B.Add<PlayerTargetFinding>(root, "combatant", root.GetComponent<Combatant>(), "facingControl", facing);
		Rage rage = root.AddComponent<Rage>();

		GameObject actions = B.Object("Actions", root.transform);
		actions.AddComponent<A_Walk>();
		actions.AddComponent<A_Rotate>();
		A_Block block = actions.AddComponent<A_Block>();
		GameObject states = B.Object("States", root.transform);
		BM_TakeHit_Block blockHit = B.Add<BM_TakeHit_Block>(states, "characterEvents", events, "getHitAction", actions.AddComponent<A_TakeHit_Block>(),
			"blockAction", block, "slideAction", actions.AddComponent<A_Slide>(), "defenceControl", defence);
		// The shield bash answers Attack2 with a single clip. The sword swing answers Attack1 and
		// cycles the three attack clips in the order given.
		BM_Attack bash = B.Add<BM_Attack>(states, "attackControl", attack, "attackInput", AttackInput.Attack2, "attackManager", Attacks(actions, "ShieldBash", "shieldbash"));
		BM_Attack swing = B.Add<BM_Attack>(states, "attackControl", attack, "attackInput", AttackInput.Attack1, "attackManager", Attacks(actions, "Attack", "attack1", "attack2", "attack3"));
		// The list starts as block-hit, bash, swing, block, walk.
		OrderExecution order = new OrderExecution();
		order.behaviours.AddRange(new CharacterState[] { blockHit, bash, swing, B.Add<BM_Block>(states, "defenceControl", defence, "blockAction", block),
			B.Add<BM_Walk>(states, "travelControl", travel, "rotationControl", facing) });
		A_RageAttack rageAttack = B.Add<A_RageAttack>(actions, "specialMoves", new List<string> { "rage_impale", "rage_behead" }, "rage", rage);
		// The rage state needs rageAttack, which exists only from the line above, so it is
		// inserted at index 0 afterwards. The final order is rage, block-hit, bash, swing, block,
		// walk.
		order.behaviours.Insert(0, B.Add<BM_RageAttack>(states, "attackControl", attack, "targetFinding", targeting, "rage", rage, "rageAttack", rageAttack));
		// The StateMachine is added only once the order is complete.
		B.Add<StateMachine>(states, "order", order);

		GameObject hurt = root.transform.Find("Model/HurtCollider").gameObject;
		// This replaces any modifiers on the hurt collider with a single BlockModifier tied to the
		// same block action that the states use.
		hurt.GetComponent<CombatDamageCollider>().modifiers = new DamageModifier[] { B.Add<BlockModifier>(hurt, "blockAction", block) };
		root.AddComponent<BlockInfo>();
		B.Add<CameraShakeOnBlock>(root, "characterEvents", events);

		Animation animation = model.GetComponent<Animation>();
		// These clip names must match the names used in the attack descriptions from Attacks (clip
		// and clip + "_tail") and in the entries below. Attacks last 0.5 s, tails 0.3 s, block
		// loops over 1 s, and the rage moves last 1.5 s.
		Clips(animation, WrapMode.Once, 0.5f, "attack1", "attack2", "attack3", "shieldbash");
		Clips(animation, WrapMode.Once, 0.3f, "attack1_tail", "attack2_tail", "attack3_tail", "shieldbash_tail", "block_hit");
		Clips(animation, WrapMode.Loop, 1f, "block");
		Clips(animation, WrapMode.Once, 1.5f, "rage_impale", "rage_behead");
		AnimationProperties properties = model.GetComponent<AnimationProperties>();
		// This is the same list Body set through Host.SetField, holding walk and run on layer 0.
		// The combat clips are added on layer 1, and block_hit on layer 2.
		List<AnimationEntry> entries = (List<AnimationEntry>)B.Get(properties, "entries");
		// Event times are normalized. For a 0.5 s attack, SetHitDir fires at 0.1 s and the sword
		// is lethal from 0.15 s to 0.35 s.
		entries.Add(Entry(properties, "attack1", 1, "SetHitDir>>right", 0.2f, "SetLethal>>Sword", 0.3f, "SetUnlethal>>Sword", 0.7f));
		entries.Add(Entry(properties, "attack2", 1, "SetHitDir>>left", 0.2f, "SetLethal>>Sword", 0.3f, "SetUnlethal>>Sword", 0.7f));
		entries.Add(Entry(properties, "attack3", 1, "SetHitDir>>frontal", 0.2f, "SetLethal>>Sword", 0.3f, "SetUnlethal>>Sword", 0.7f));
		entries.Add(Entry(properties, "shieldbash", 1, "SetLethal>>Shield", 0.3f, "SetUnlethal>>Shield", 0.7f));
		foreach(string name in new string[] { "attack1_tail", "attack2_tail", "attack3_tail", "shieldbash_tail", "block" }) entries.Add(Entry(properties, name, 1));
		entries.Add(Entry(properties, "block_hit", 2));
		entries.Add(Entry(properties, "rage_impale", 1));
		entries.Add(Entry(properties, "rage_behead", 1));

		GameObject weapons = B.Object("Weapons", model.transform);
		// The sword deals 25 melee damage and hits only in the swing state. The shield deals 5
		// shield damage with a pushback of 1 and hits only in the bash state.
		CombatAttackCollider sword = Weapon(weapons, "Sword", new DamageInfo(DamageType.melee, 25f), swing, events);
		CombatAttackCollider shield = Weapon(weapons, "Shield", new DamageInfo(DamageType.shield, 5f) { pushbackDistance = 1f }, bash, events);
		CombatAttackColliderDistributor colliders = weapons.AddComponent<CombatAttackColliderDistributor>();
		// Each identifier is the weapon object's name, "Sword" or "Shield". That is the same word
		// that follows ">>" in the SetLethal and SetUnlethal events, which is how an event reaches
		// the right collider.
		Map(colliders, sword);
		Map(colliders, shield);
		List<DistributionDescription> forward = model.GetComponent<AnimationEventsDistributor>().entries;
		// SetLethal and SetUnlethal go to the Weapons object, which holds the distributor.
		// SetHitDir goes only to the sword, since the shield bash sets no hit direction.
		forward.Add(new DistributionDescription("SetLethal", new GameObject[] { weapons }));
		forward.Add(new DistributionDescription("SetUnlethal", new GameObject[] { weapons }));
		forward.Add(new DistributionDescription("SetHitDir", new GameObject[] { sword.gameObject }));

		// The prefab is made only after every component and list above is filled in.
		Host.MakePrefab(root);
		return root;
	}

	/// <summary>
	/// A fighting character's body, not yet a prefab: events, status, combatant, navigation and mover, footsteps and impact
	/// sounds, impact effects, and a model with idle/walk/run clips, animation events and a hurt collider.
	/// </summary>
	public static GameObject Body(string name, int faction, Entity.Type type)
	{
		GameObject root = B.Object(name);
		root.AddComponent<CharacterRoot>();
		CharacterEvents events = root.AddComponent<CharacterEvents>();
		NavigationEntity navigation = root.AddComponent<NavigationEntity>();
		// A single NavigationEntity is shared by the combatant, the mover and the impact effects.
		B.Add<Combatant>(root, "entity", new Entity { faction = faction, type = type }, "navigationEntity", navigation);
		B.Add<CharacterStatus>(root, "characterEvents", events);
		B.Add<CharacterMoverCC>(root, "characterController", root.AddComponent<CharacterController>(), "navigationEntity", navigation);
		// The surface checker doubles as the grounded checker for footsteps.
		SurfaceTagChecker ground = root.AddComponent<SurfaceTagChecker>();
		// These names must match the idle, walk and run clips added below.
		B.Add<CharacterMovementAnimation>(root, "idleAnimation", "idle", "walkAnimation", "walk", "runAnimation", "run");
		// The effect names are the keys the sets below refer to: the shield set's "shield_impact"
		// and the footstep set's "footstep".
		B.Add<CharacterSoundEffects>(root, "soundEffects", new List<CharacterSoundEffects.SoundEffect> { Sound("impact"), Sound("block"), Sound("shield_impact"), Sound("footstep") });
		CharacterImpactSoundSet melee = new CharacterImpactSoundSet { damageType = DamageType.melee };
		CharacterImpactSoundSet shield = new CharacterImpactSoundSet { damageType = DamageType.shield, impactSound = "shield_impact" };
		B.Add<CharacterImpactSounds>(root, "characterEvents", events, "impactSoundSets", new List<CharacterImpactSoundSet> { melee, shield });
		CharacterFootstepSounds footsteps = B.Add<CharacterFootstepSounds>(root, "groundedChecker", ground);
		footsteps.footstepSoundSets.Add(new CharacterFootstepSoundSet { footstepSound = "footstep" });

		GameObject model = B.Object("Model", root.transform);
		Animation animation = model.AddComponent<Animation>();
		// The loops are idle 2 s, walk 1 s and run 0.7 s.
		Clips(animation, WrapMode.Loop, 2f, "idle");
		Clips(animation, WrapMode.Loop, 1f, "walk");
		Clips(animation, WrapMode.Loop, 0.7f, "run");
		AnimationProperties properties = model.AddComponent<AnimationProperties>();
		// Footsteps fire at normalized 0 and 0.5. That gives steps at 0 s and 0.5 s for the 1 s
		// walk, and at 0 s and 0.35 s for the 0.7 s run.
		Host.SetField(properties, "entries", new List<AnimationEntry> { Entry(properties, "walk", 0, "TriggerFootStep", 0f, "TriggerFootStep", 0.5f),
			Entry(properties, "run", 0, "TriggerFootStep", 0f, "TriggerFootStep", 0.5f) });
		// Footstep events are forwarded to the root, where CharacterFootstepSounds sits.
		model.AddComponent<AnimationEventsDistributor>().entries.Add(new DistributionDescription("TriggerFootStep", new GameObject[] { root }));
		B.Add<Renderer>(B.Object("Mesh", model.transform), "_sharedMaterial", new Material((Shader)null));

		GameObject hurt = B.Object("HurtCollider", model.transform);
		// With centre y 1 and height 1.8, the trigger capsule spans y 0.1 to 1.9.
		B.Add<CapsuleCollider>(hurt, "center", new Vector3(0f, 1f, 0f), "radius", 0.4f, "height", 1.8f, "isTrigger", true);
		B.Add<CombatDamageCollider>(hurt, "characterEvents", events);
		Transform impact = B.Object("ImpactPoint", model.transform, new Vector3(0f, 1.3f, 0f)).transform;
		B.Add<CharacterImpactEffects>(root, "characterEvents", events, "navigationEntity", navigation, "impactTransform", impact,
			"bloodEffect", Effect("Blood"), "blockEffect", Effect("BlockSparks"), "shieldHitEffect", Effect("ShieldHit"));
		return root;
	}

	/// <summary>An effect prefab; its instances tell the log where they appear.</summary>
	private static GameObject Effect(string name)
	{
		GameObject effect = B.Object(name);
		// Every instance of the prefab carries EffectLog, so each spawned effect logs its name and
		// position once at Start.
		effect.AddComponent<EffectLog>();
		Host.MakePrefab(effect);
		return effect;
	}

	private static CharacterSoundEffects.SoundEffect Sound(string name)
	{
		AudioAsset asset = new AudioAsset();
		// The asset is named with ".wav" added, while the effect keeps the bare name that the
		// sound sets look up.
		asset.name = name + ".wav";
		CharacterSoundEffects.SoundEffect effect = new CharacterSoundEffects.SoundEffect { name = name };
		effect.sounds.audioAssets.Add(asset);
		return effect;
	}

	public static void Clips(Animation animation, WrapMode wrapMode, float length, params string[] names)
	{
		// Every name gets its own clip with the same length and wrap mode, registered under that
		// name.
		foreach(string name in names) animation.AddClip(Host.MakeClip(name, length, wrapMode), name);
	}

	/// <summary>An animation entry on a layer with its events as pairs of "Key>>Arg" and normalized time.</summary>
	public static AnimationEntry Entry(AnimationProperties properties, string name, int layer, params object[] events)
	{
		AnimationEntry entry = new AnimationEntry(properties, name);
		entry._layer = layer;
		// Events must alternate string then float. An odd count overruns the array, and a boxed
		// int such as 1 instead of 1f fails the float cast. With no events, the entry has an empty
		// list.
		for(int i = 0; i < events.Length; i += 2) entry.events.Add(new AnimationEntry.EventTrigger { stringParameter = (string)events[i], normalizedTime = (float)events[i + 1] });
		return entry;
	}

	/// <summary>A managed attack: its PlayerAttackManager with the attack and tail actions, one attack description a clip.</summary>
	private static PlayerAttackManager Attacks(GameObject actions, string name, params string[] clips)
	{
		GameObject go = B.Object(name, actions.transform);
		PlayerAttackManager manager = go.AddComponent<PlayerAttackManager>();
		manager.attackAction = go.AddComponent<A_Attack_Managed>();
		manager.attackTail = go.AddComponent<A_Attack_Managed_Tail>();
		// Each clip becomes one description with tail clip + "_tail", so "attack1" pairs with
		// "attack1_tail"; the list keeps the order of the clips.
		foreach(string clip in clips) manager.attacks.Add(new PlayerAttackManager.AttackDescription { attackProper = clip, attackTail = clip + "_tail", attackDirection = Vector3.forward });
		return manager;
	}

	/// <summary>A weapon in front of the body: its damage, the collider it adds while lethal, and the state it hits in.</summary>
	private static CombatAttackCollider Weapon(GameObject weapons, string name, DamageInfo damage, CharacterState state, CharacterEvents events)
	{
		GameObject go = B.Object(name, weapons.transform, new Vector3(0f, 1f, 1f));
		// The adder is given a capsule of radius 0.6 and length 1.5 along X, in front of the body
		// at (0,1,1).
		B.Add<CapsuleColliderAdder>(go, "radius", 0.6f, "height", 1.5f, "direction", CapsuleColliderAdder.Direction.X_Axis);
		CombatAttackCollider collider = B.Add<CombatAttackCollider>(go, "weapon", B.Add<Weapon>(go, "damage", damage), "characterEvents", events);
		// The collider hits only while the given state is in the requiredStates list.
		collider.requiredStates.Add(state);
		return collider;
	}

	/// <summary>Maps the collider's name to it in the distributor (whose mapping type is internal to the game).</summary>
	private static void Map(CombatAttackColliderDistributor distributor, CombatAttackCollider collider)
	{
		// The mapper type is found by name among non-public nested types. If it is renamed,
		// GetNestedType returns null and CreateInstance throws.
		object mapper = System.Activator.CreateInstance(typeof(CombatAttackColliderDistributor).GetNestedType("ColliderMapper", BindingFlags.NonPublic), true);
		B.Set(mapper, "collider", collider, "identifier", collider.name);
		((IList)B.Get(distributor, "weaponColliderMappings")).Add(mapper);
	}
}

/// <summary>Logs where an effect appears.</summary>
public class EffectLog : MonoBehaviour
{
	private void Start()
	{
		// This logs once per instance, when it starts.
		Debug.Log(name + " at " + transform.position);
	}
}
