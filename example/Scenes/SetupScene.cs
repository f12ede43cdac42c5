// Scene "setup": the level's setup objects (jobs 20, 21). The player, whose third swing lunges; two brutes from one prefab
// walk by root motion on a looping stride clip whose entries add the events that lunge them forward and toggle their club
// and dust (the second's entry strides at 1.5 times the speed); the camera follows the first past water tiles, a gate and a
// bridge; render settings, shader light, sky dome, UI parts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;
using B = Build;

public static class SetupScene
{
	public static void Build()
	{
		// The player stands at x = -3, the first brute at the origin and the second at x = 4, so
		// all three spread along the x axis.
		Transform player = PlayerPrefab.Spawn(new Vector3(-3f, 0f, 0f));
		LungingThirdSwing(player);
		GameObject ground = Host.Find("Ground");
		// Both brutes are instances of this one prefab, so anything set on the prefab reaches
		// both.
		GameObject prefab = Brute();
		Transform brute = Spawn(prefab, "Brute", Vector3.zero);
		// Only this instance's stride entry gets a speed multiplier of 1.5; the prefab and the
		// first brute keep theirs, and the watch below reads the stride state's speed on this
		// instance.
		Transform brute2 = Spawn(prefab, "Brute 2", new Vector3(4f, 0f, 0f));
		((List<AnimationEntry>)B.Get(brute2.GetComponentInChildren<AnimationProperties>(), "entries"))[0]._speedMultiplier = 1.5f;
		Status.Watch("Brute 2 stride speed", () => brute2.GetComponentInChildren<Animation>()["stride"].speed);
		// The camera rig is built before Level, which needs the main camera for the sky dome and
		// the skybox-camera watch.
		Camera cam = CameraRig(brute);
		Level(ground, brute, cam);
		UI();

		// The stride clip is taken from the first brute's Animation, and its event count is
		// watched to see how many events the stride entries have added.
		AnimationClip stride = brute.GetComponentInChildren<Animation>()["stride"].clip;
		Status.Watch("stride clip events", () => stride.events.Length);
		// Club and dust are found by path under the pelvis, matching the hierarchy built in Brute;
		// renaming Model, Pelvis, Club or Dust there makes these watches fail.
		Status.Watch("Brute club active", () => brute.Find("Model/Pelvis/Club").gameObject.activeSelf);
		Status.Watch("Brute dust drawn", () => brute.Find("Model/Pelvis/Dust").GetComponent<Renderer>().enabled);
		Status.scene = () => "Brute at " + brute.position + ", Brute 2 at " + brute2.position + ", camera at " + cam.transform.position;
	}

	/// <summary>The player's third swing lunges: its clip's entry gets a slide-forward event, forwarded to the model.</summary>
	private static void LungingThirdSwing(Transform player)
	{
		// The lookups below expect the Model child to carry an AnimationEventsDistributor,
		// AnimationProperties and Animation already; a missing one throws here.
		GameObject model = player.Find("Model").gameObject;
		model.AddComponent<SlideForwardForwarder>();
		// The new distribution entry sends the SlideForward key to the model itself, the object
		// the forwarder was just added to.
		model.GetComponent<AnimationEventsDistributor>().entries.Add(new DistributionDescription("SlideForward", new[] { model }));
		// The event goes on the entry named attack3 at 0.4 of its normalized time; List.Find
		// returns null when no entry has that name, and the following events access then throws.
		AnimationProperties properties = model.GetComponent<AnimationProperties>();
		((List<AnimationEntry>)B.Get(properties, "entries")).Find(e => e.name == "attack3").events.Add(new AnimationEntry.EventTrigger { normalizedTime = 0.4f, stringParameter = "SlideForward>>1|0.2" });
		Animation animation = model.GetComponent<Animation>();
		// Only enabled states on layers above 0 are listed, so base-layer states are left out and
		// the watch shows just the swings that are playing.
		Status.Watch("player swings", () => string.Join(", ", animation.Cast<AnimationState>().Where(s => s.layer > 0 && s.enabled).Select(s => s.name)));
		Status.Watch("player at", () => player.position);
	}

	/// <summary>The RMC character: root motion from its pelvis, a lunge, a club and dust toggled by its stride's events.</summary>
	private static GameObject Brute()
	{
		GameObject root = B.Object("Brute");
		root.AddComponent<CharacterRoot>();
		// The NavigationEntity and CharacterController are created first so that CharacterMoverCC
		// here and RMCMover at the end are given the same two instances.
		NavigationEntity navigation = root.AddComponent<NavigationEntity>();
		CharacterController controller = root.AddComponent<CharacterController>();
		B.Add<CharacterMoverCC>(root, "characterController", controller, "navigationEntity", navigation);
		B.Object("Actions", root.transform).AddComponent<A_Slide>();

		GameObject model = B.Object("Model", root.transform);
		// The pelvis sits 1 unit above the model's origin, and club and dust hang from it, so they
		// follow its animated position.
		Transform pelvis = B.Object("Pelvis", model.transform, new Vector3(0f, 1f, 0f)).transform;
		GameObject club = B.Object("Club", pelvis);
		GameObject dust = B.Object("Dust", pelvis);
		B.Add<Renderer>(dust, "_enabled", false);
		AnimationClip stride = Host.MakeClip("stride", 1.2f, WrapMode.Loop);
		// Both keyframes have in and out tangents of 1, the slope between them, so the pelvis's
		// local z rises linearly from 0 to 1.2 over the 1.2-second clip, 1 unit per second, and
		// starts again from 0 each loop; at the second brute's 1.5 it would cover 1.5 units per
		// second.
		stride.SetCurve("Pelvis", typeof(Transform), "localPosition.z", new AnimationCurve(new Keyframe(0f, 0f, 1f, 1f), new Keyframe(1.2f, 1.2f, 1f, 1f)));
		Animation animation = model.AddComponent<Animation>();
		// The clip is registered under the name stride, the key that Build uses to read the
		// state's speed and clip from the Animation.
		animation.AddClip(stride, "stride");
		B.Set(animation, "clip", stride);

		AnimationProperties properties = model.AddComponent<AnimationProperties>();
		AnimationEntry entry = PlayerPrefab.Entry(properties, "stride", 0, "Disable", 0.1f, "EnableRenderer", 0.25f, "DisableRenderer", 0.5f,
			"SlideForward>>0.6|0.2", 0.75f, "Enable", 0.9f);
		entry.mixingTransforms = new List<AnimationEntry.MixingTransform> { new AnimationEntry.MixingTransform { transform = pelvis } };
		B.Set(properties, "entries", new List<AnimationEntry> { entry });
		AnimationEventsDistributor distributor = model.AddComponent<AnimationEventsDistributor>();
		// Each of the five keys is routed back to the model, the object that also carries the two
		// toggles and the forwarder added below.
		foreach(string key in new[] { "Enable", "Disable", "EnableRenderer", "DisableRenderer", "SlideForward" })
		{
			distributor.entries.Add(new DistributionDescription(key, new[] { model }));
		}
		B.Add<ToggleGameObject>(model, "objectRoot", club);
		B.Add<ToggleRenderer>(model, "_renderer", dust.GetComponent<Renderer>());
		model.AddComponent<SlideForwardForwarder>();

		// The computer gets the model transform as its root node and the pelvis; the mover on the
		// root shares the NavigationEntity and CharacterController with CharacterMoverCC.
		RMCComputer rmc = B.Add<RMCComputer>(model, "rootNode", model.transform, "pelvis", pelvis);
		B.Add<RMCMover>(root, "rmcComputer", rmc, "navigationEntity", navigation, "characterController", controller);
		// The hierarchy is made a prefab here and then instantiated twice by Spawn in Build.
		Host.MakePrefab(root);
		return root;
	}

	private static Transform Spawn(GameObject prefab, string name, Vector3 position)
	{
		// Each instance is turned 30 degrees about the y axis, so its local z, along which the
		// pelvis strides, is not the world z.
		GameObject go = Object.Instantiate(prefab, position, Quaternion.Euler(0f, 30f, 0f));
		go.name = name;
		return go.transform;
	}

	/// <summary>The camera control following the brute, its main camera looking down ahead of it.</summary>
	private static Camera CameraRig(Transform brute)
	{
		GameObject control = B.Tagged("CameraControl", brute, brute.position);
		// The existing camera system is reparented under the control, so from now on it moves with
		// the control.
		Host.Find("CameraSystem").transform.parent = control.transform;
		// The shadow is a child of the brute and would otherwise turn with it; the watch prints
		// its forward beside the brute's so the effect of SetRotationToDefault can be compared.
		GameObject shadow = B.Object("Shadow", brute);
		B.Add<SetRotationToDefault>(shadow, "trans", shadow.transform, "upReferenceTrans", brute);
		Status.Watch("Brute shadow facing", () => shadow.transform.forward + " while the brute faces " + brute.forward);
		return Host.Find("MainCamera").GetComponent<Camera>();
	}

	/// <summary>Render settings with the skybox camera, the lit terrain, sky dome, water, frame rate, gate and bridge, cached path.</summary>
	private static void Level(GameObject ground, Transform brute, Camera cam)
	{
		// The skybox camera is made a prefab and handed to MissionRenderSettings rather than left
		// in the scene; the watch below looks for its instance, which Unity names with a (Clone)
		// suffix, under the main camera.
		GameObject skybox = B.Object("SkyboxCamera");
		B.Add<Camera>(skybox, "nearClipPlane", 300f);
		Host.MakePrefab(skybox);
		B.Add<MissionRenderSettings>(B.Object("RenderSettings"), "skyboxCameraPrefab", skybox);
		Status.Watch("fog", () => RenderSettings.fogColor);
		Status.Watch("shader _GroundFog / _EnvironmentColor", () => Shader.GetGlobalColor("_GroundFog") + " / " + Shader.GetGlobalColor("_EnvironmentColor"));
		Status.Watch("skybox camera under", () => cam.transform.Find("SkyboxCamera(Clone)") != null ? cam.name : "none");

		GameObject sun = B.Object("Sun");
		sun.transform.rotation = Quaternion.Euler(50f, -30f, 0f);
		// This light is the one SetShaderLighting on the ground is given; the watch puts the
		// terrain material's _WorldLight vector next to the sun's forward direction.
		Light light = B.Add<Light>(sun, "_type", LightType.Directional);
		Material terrain = new Material(new Shader());
		terrain.name = "Terrain";
		B.Add<Renderer>(ground, "_sharedMaterial", terrain);
		B.Add<SetShaderLighting>(ground, "myLight", light);
		Status.Watch("terrain _WorldLight", () => (Vector3)terrain.GetVector("_WorldLight") + ", sun forward " + sun.transform.forward);

		// The dome starts 400 units ahead of the camera on z; the watched offset shows where
		// SkyDomeToCamera keeps it relative to the camera afterwards.
		GameObject dome = B.Object("SkyDome", null, cam.transform.position + new Vector3(0f, 0f, 400f));
		dome.AddComponent<SkyDomeToCamera>();
		Status.Watch("sky dome offset from camera", () => dome.transform.position - cam.transform.position);

		// Two tiles are children of the Water object, which holds the reflection and base, while
		// the pond carries its tile parts on the same object as its own reflection and base; the
		// two watches show which tile and camera each picks.
		GameObject water = B.Object("Water", null, new Vector3(0f, 0f, 10f));
		PlanarReflection reflection = water.AddComponent<PlanarReflection>();
		WaterBase waterBase = water.AddComponent<WaterBase>();
		WaterTile(B.Object("Tile A", water.transform, new Vector3(4f, 0f, 6f)));
		WaterTile(B.Object("Tile B", water.transform, new Vector3(-2f, 0f, 4f)));
		GameObject pond = B.Object("Pond", null, new Vector3(-6f, 0f, 16f));
		PlanarReflection pondReflection = pond.AddComponent<PlanarReflection>();
		WaterBase pondBase = pond.AddComponent<WaterBase>();
		WaterTile(pond);
		Status.Watch("Water", () => Name(waterBase.renderedTile) + " for " + Name(waterBase.renderingCamera) + ", reflection for " + Name(reflection.reflectedCamera));
		Status.Watch("Pond", () => Name(pondBase.renderedTile) + " for " + Name(pondBase.renderingCamera) + ", reflection for " + Name(pondReflection.reflectedCamera));

		B.Add<SetTargetFPS>(B.Object("Settings"), "androidTargetFPS", 30);
		Status.Watch("target frame rate", () => Application.targetFrameRate);

		// The gate is a 3 by 2 by 1 trigger box given to WaitAndActivateCollider with a 1-second
		// wait; its enter and exit handlers only log the collider's name.
		GameObject gate = B.Object("Gate", null, new Vector3(2.5f, 1f, 4.3f));
		BoxCollider gateBox = B.Add<BoxCollider>(gate, "size", new Vector3(3f, 2f, 1f), "isTrigger", true);
		B.Add<WaitAndActivateCollider>(gate, "waitTime", 1f, "col", gateBox);
		SubscribableTrigger trigger = gate.AddComponent<SubscribableTrigger>();
		trigger.onTriggerEnter += c => Debug.Log("Gate: " + c.name + " entered");
		trigger.onTriggerExit += c => Debug.Log("Gate: " + c.name + " left");
		Status.Watch("Gate collider enabled", () => gateBox.enabled);

		// The bridge is a separate trigger carrying ToggleForceOnMesh, and the watch reads the
		// forceOnMesh flag of the first brute's NavigationEntity.
		GameObject bridge = B.Object("Bridge", null, new Vector3(4f, 1f, 6.9f));
		B.Add<BoxCollider>(bridge, "size", new Vector3(3f, 2f, 2f), "isTrigger", true);
		bridge.AddComponent<ToggleForceOnMesh>();
		Status.Watch("Brute forceOnMesh", () => brute.GetComponent<NavigationEntity>().forceOnMesh);

		CurveCache cache = B.Object("ArrowPath").AddComponent<CurveCache>();
		// The path is a straight piece from (0, 2, 0) to (0, 2, 4) and then a bezier starting at
		// (0, 2, 4), so the two pieces join without a gap; the logged description of the cached
		// path can be compared with the one read back from the cache.
		CompoundedCurve path = new CompoundedCurve(new ICurve[] { new Line(new Vector3(0f, 2f, 0f), new Vector3(0f, 2f, 4f)),
			new Bezier(new Vector3(0f, 2f, 4f), new Vector3(0f, 0f, 13f), new Vector3(0f, 5f, 7f), new Vector3(0f, 5f, 10f), 10.6f,
				new Vector3(0f, 4.1f, 7f), new Vector3(0f, 3.6f, 10f), new Vector3(0f, 9f, 9f), new Vector3(0f, 0f, 9f), new Vector3(0f, -15f, 9f)) });
		cache.CacheCurve(path);
		Debug.Log("ArrowPath cached: " + Describe(path));
		Status.Watch("ArrowPath read back", () => Describe(cache.GetCurveFromCache()));
	}

	private static void WaterTile(GameObject go)
	{
		// The Renderer is added first, so it is already on the object when WaterTile is added.
		go.AddComponent<Renderer>();
		go.AddComponent<WaterTile>();
	}

	private static string Name(Object o)
	{
		// Unity objects compare equal to null once destroyed, so a destroyed tile or camera also
		// prints none.
		return o != null ? o.name : "none";
	}

	private static string Describe(CompoundedCurve curve)
	{
		// Any piece that is not a Line is read as a Bezier, matching the two kinds Level puts into
		// the path.
		List<string> pieces = new List<string>();
		foreach(ICurve c in curve.GetCurves())
		{
			Line l = c as Line;
			Bezier b = c as Bezier;
			pieces.Add(l != null ? "line " + l.origin + "-" + l.destination + " length " + l.length
				: "bezier " + b.origin + "-" + b.destination + " via " + b.controlPoint1 + b.controlPoint2 + " length " + b.length + " q " + b.q0 + b.q1 + b.q2);
		}
		return string.Join(", ", pieces);
	}

	/// <summary>The canvas with its UI camera, a viewport camera between two corners, a touch pad, a portrait, the social
	/// and options buttons in a grid, and the canvas-mode popup.</summary>
	private static void UI()
	{
		// The UI is built around (1000, 1000, 0), away from the level's objects, and every UI
		// position below is this origin plus an offset.
		Vector3 origin = new Vector3(1000f, 1000f, 0f);
		GameObject root = B.Object("UI Root", null, origin);
		B.Add<UICanvas>(root, "mode", UICanvas.Mode.ScaleKeepingAspect);
		Camera uiCamera = B.Add<Camera>(B.Object("UICamera", root.transform, origin + new Vector3(0f, 0f, -5f)), "_orthographic", true, "_orthographicSize", 1f);
		// The corners sit at (-300, 200) and (-60, 20) from the origin, an area 240 wide and 180
		// high; UIViewport on the preview camera gets them with the UI camera as source, and the
		// watch shows the rect and orthographic size that result.
		Transform topLeft = B.Object("ViewTopLeft", root.transform, origin + new Vector3(-300f, 200f, 0f)).transform;
		Transform bottomRight = B.Object("ViewBottomRight", root.transform, origin + new Vector3(-60f, 20f, 0f)).transform;
		GameObject preview = B.Object("PreviewCamera", null, new Vector3(2000f, 0f, 0f));
		Camera previewCamera = preview.AddComponent<Camera>();
		B.Add<UIViewport>(preview, "sourceCamera", uiCamera, "topLeft", topLeft, "bottomRight", bottomRight);
		Status.Watch("UI Root scale", () => root.transform.localScale.x.ToString("0.00000"));
		Status.Watch("PreviewCamera rect", () => previewCamera.rect + " orthographicSize " + previewCamera.orthographicSize.ToString("0.00"));

		GameObject pad = B.Object("TouchPad", root.transform, origin + new Vector3(200f, -150f, 0f));
		// The touch pad gets 240 by 120 bounds, flat in z; the watch checks whether a BoxCollider
		// appeared on it and prints its trigger flag and size.
		B.Add<UICollider>(pad, "bounds", new Bounds(Vector3.zero, new Vector3(240f, 120f, 0f)));
		Status.Watch("TouchPad collider", () => pad.GetComponent<BoxCollider>() != null ? "trigger " + pad.GetComponent<BoxCollider>().isTrigger + " size " + pad.GetComponent<BoxCollider>().size : "none");
		Material glow = new Material(new Shader());
		glow.name = "PortraitGlow";
		// The material is read back through UITexture's material, so the watch shows PortraitGlow
		// when the custom material is the one in use.
		UITexture portrait = B.Add<UICustomMaterial>(B.Object("Portrait", root.transform, origin), "_material", glow);
		Status.Watch("Portrait material", () => portrait.material.name);

		// Buttons are placed downward in steps of 60, the same as the grid's cell offset of (0,
		// -60).
		GameObject grid = B.Object("Buttons", root.transform, origin + new Vector3(300f, 200f, 0f));
		B.Add<UIGrid>(grid, "cellOffset", new Vector2(0f, -60f));
		// The three platform buttons take indices 0 to 2, each followed by the platform names it
		// is shown on.
		PlatformButton(grid, "Facebook", 0, "ANDROID", "WEB");
		PlatformButton(grid, "GameCenter", 1, "IPHONE");
		PlatformButton(grid, "Twitter", 2, "ANDROID");
		GameObject options = Button(grid, "Options", 3);
		// The options panel starts inactive and the main panel active; the ObjectToggle on the
		// options button holds both.
		GameObject optionsPanel = B.Object("OptionsPanel", root.transform, origin);
		optionsPanel.SetActive(false);
		GameObject mainPanel = B.Object("MainPanel", root.transform, origin);
		B.Add<ObjectToggle>(options, "objects", new[] { optionsPanel, mainPanel });
		// Iterating a Transform visits its direct children, here the four buttons; each watch
		// captures its own copy of the button.
		foreach(Transform button in grid.transform)
		{
			Transform b = button;
			Status.Watch(b.name, () => (b.gameObject.activeSelf ? "shown" : "hidden") + " at " + b.localPosition);
		}
		Status.Watch("panels", () => "OptionsPanel " + optionsPanel.activeSelf + ", MainPanel " + mainPanel.activeSelf);

		// The popup is filled from the UICanvas.Mode enum and set to its first item; the watches
		// read each item's localization key and the value converted back to the enum.
		UIPopupList popup = B.Object("ModePopup", root.transform, origin).AddComponent<UIPopupList>();
		popup.PopulateFromEnum<UICanvas.Mode>();
		popup.value = popup.items[0];
		Status.Watch("ModePopup offers", () => string.Join(", ", popup.items.ConvertAll(i => ((Localization.LocalizedStringItem)i).key)));
		Status.Watch("ModePopup reads", () => popup.GetCurrentValue<UICanvas.Mode>());
	}

	private static GameObject Button(GameObject grid, string name, int index)
	{
		// The offset is -60 times the index from the grid's world position, so the options button
		// at index 3 sits 180 units below the grid.
		GameObject go = B.Object(name, grid.transform, grid.transform.position + new Vector3(0f, -60f * index, 0f));
		B.Add<BoxCollider>(go, "size", new Vector3(200f, 50f, 1f));
		go.AddComponent<UIButton>();
		return go;
	}

	/// <summary>A button shown on the listed platforms (the enabler's platform list is of its private enum).</summary>
	private static void PlatformButton(GameObject grid, string name, int index, params string[] platforms)
	{
		GameObject go = Button(grid, name, index);
		// Platforms is a non-public enum nested in PlatformButtonEnabler, so it is fetched by
		// reflection and a List of it is built with MakeGenericType to match the enabler's
		// platform list.
		Type platform = typeof(PlatformButtonEnabler).GetNestedType("Platforms", BindingFlags.NonPublic);
		IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(platform));
		// Enum.Parse is case-sensitive here and throws ArgumentException for a name that is not a
		// member of Platforms, so every string passed must match a member exactly.
		foreach(string p in platforms) list.Add(Enum.Parse(platform, p));
		B.Add<PlatformButtonEnabler>(go, "supportedPlatforms", list);
	}
}
