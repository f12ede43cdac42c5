// Scene "gizmos": the first commit's gizmo-drawing components in one level, for the editor's gizmo pass (job 22): the
// player (attack managers, weapon colliders, with footwork, target finding and a target locator), an enemy on the navmesh
// (movement animation, melee behaviours), a spawn group, an arrow launcher with aim zones, a range sleeper, an action axis,
// the action curve's bounds, an arena's bounds and the UI canvas with a collider.
using UnityEngine;
using B = Build;

public static class GizmosScene
{
	public static void Build()
	{
		NavMeshPrefab.Build();
		Transform player = PlayerPrefab.Spawn(new Vector3(-5f, 0f, 5f));
		player.gameObject.AddComponent<EnemyAttackPermissions>();
		Transform model = player.Find("Model");
		Transform head = B.Object("Head", model, player.position + new Vector3(0f, 1.7f, 0f)).transform;
		B.Add<Footwork>(model.gameObject, "root", player, "leftFoot", B.Object("Left Foot", model, player.position + new Vector3(-0.2f, 0.1f, 0.1f)).transform,
			"rightFoot", B.Object("Right Foot", model, player.position + new Vector3(0.2f, 0.1f, -0.1f)).transform);
		B.Add<CharacterTargetLocator>(model.gameObject, "rangedTargetLocation", head.name, "limbLookUp", model.gameObject.AddComponent<LimbLookup>());

		EnemyPrefab.Level();
		Object.Instantiate(EnemyPrefab.Build(), new Vector3(3f, 0f, 3f), Quaternion.identity);
		GameObject group = B.Object("SpawnGroup");
		B.Add<SpawnGroup>(group, "color", Color.red);
		B.Object("SpawnPoint 1", group.transform, new Vector3(8f, 0f, -8f));
		B.Object("SpawnPoint 2", group.transform, new Vector3(5f, 0f, -8f));

		GameObject zones = B.Object("Aim zones");
		B.Add<ArrowAimZone>(B.Object("On player", zones.transform), "_radius", 0.3f).gameObject.AddComponent<ArrowAimZoneFollowPlayer>();
		B.Add<ArrowAimZone>(B.Object("On ground", zones.transform, new Vector3(-10f, 0f, 3f)));
		GameObject launcher = B.Object("Launcher", null, new Vector3(0f, 1f, -25f));
		B.Add<ArrowLauncher>(launcher, "aimZonesRoot", zones, "leftmostSpawn", B.Object("Left", launcher.transform, new Vector3(-12f, 1f, -25f)).transform,
			"rightmostSpawn", B.Object("Right", launcher.transform, new Vector3(12f, 1f, -25f)).transform);

		B.Object("Range System").AddComponent<RangeSystem>();
		B.Add<RangeBase>(B.Object("Sleeper", null, new Vector3(0f, 0f, 8f)), "sleepRange", 4f);
		B.Object("ActionAxis", null, new Vector3(0f, 0f, -3f)).AddComponent<ActionAxis>();
		GameObject curve = B.Object("ActionCurve");
		B.Add<MaxPositionOnActionCurve>(curve, "cams", new[] { Host.Find("CameraSystem").AddComponent<GameCamFreeOffset>() },
			"minPosition", B.Object("Min", curve.transform, new Vector3(-20f, 0f, 0f)).transform, "maxPosition", B.Object("Max", curve.transform, new Vector3(20f, 0f, 0f)).transform);
		GameObject arena = B.Object("Arena", null, new Vector3(0f, 1f, 0f));
		B.Add<BoxCollider>(arena, "size", new Vector3(30f, 2f, 30f), "isTrigger", true);
		arena.AddComponent<BoundsGizmos>();

		GameObject ui = B.Object("UI Root", null, new Vector3(1000f, 1000f, 0f));
		ui.AddComponent<UICanvas>();
		B.Add<UICollider>(B.Object("TouchPad", ui.transform, new Vector3(1000f, 1000f, 0f)), "bounds", new Bounds(Vector3.zero, new Vector3(240f, 120f, 0f)));
	}
}
