/*
 * Runs the setup and gizmos scenes through PlayerTests.Run and checks the setup parts by their log
 * lines. It then builds small scenes through Host to test the animation event distributor with its
 * forwarder, the curve cache and popup list values. Brute reads the brute's position out of a
 * status line, so its travel over many strides can be measured.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Xunit;

public class SetupTests
{
	[Fact]
	public void StrideEventsAreAddedOncePerClipToggleAndLungeWhileRootMotionMovesAtTheEntrysSpeed()
	{
		// Four presses of Space, each held for one step.
		List<string> log = PlayerTests.Run("setup", "10 hold Space", "11 release Space", "30 hold Space", "31 release Space",
			"50 hold Space", "51 release Space", "150 hold Space", "151 release Space");
		Assert.Contains("1: stride clip events: 5", log);
		// Brute 2's entry has a speed multiplier of 1.5.
		Assert.Contains("1: Brute 2 stride speed: 1.5", log);
		// Events are added once per clip: the count never doubles to 10.
		Assert.DoesNotContain(log, l => l.Contains("stride clip events: 10"));
		Assert.Contains("4: Brute club active: False", log);
		Assert.Contains("10: Brute dust drawn: True", log);
		Assert.Contains("18: Brute dust drawn: False", log);
		Assert.Contains("33: Brute club active: True", log);
		Assert.Contains("53: player swings: attack3", log);
		Assert.Contains("58: player at: (-3.0, 0.0, 0.2)", log);
		Assert.Contains("63: player at: (-3.0, 0.0, 1.0)", log);
		// Five 1.2 s strides: 1.2 m of root motion and a 0.6 m lunge each.
		Assert.InRange(Vector3.Distance(Brute(log, 30), Brute(log, 210)), 8.85f, 9.15f);
	}

	/// <summary>
	/// Reads the brute's x and z from the status line at that frame and sets y to 0, so the
	/// distance checked above is horizontal and should come to about 5 × (1.2 + 0.6) = 9.
	/// </summary>
	private static Vector3 Brute(List<string> log, int frame)
	{
		string line = log.Find(l => l.StartsWith(frame + ": status:"));
		// "Brute at (" is ten characters, so the slice starts at x and ends at the closing bracket
		// before being split on ", ".
		string[] xyz = line.Substring(line.IndexOf("Brute at (") + 10).Split(')')[0].Split(", ");
		// The invariant culture keeps '.' as the decimal point whatever the machine's culture.
		return new Vector3(float.Parse(xyz[0], CultureInfo.InvariantCulture), 0f, float.Parse(xyz[2], CultureInfo.InvariantCulture));
	}

	[Fact]
	public void SetupPartsSetRenderStateFollowTheCameraAndScreenAndAnswerTapsTriggersAndPicks()
	{
		List<string> log = PlayerTests.Run("setup", "60 screen 1920 1080", "75 tap Options", "90 pick ModePopup 1", "200 tap Options");
		Assert.Contains("1: shader _GroundFog / _EnvironmentColor: RGBA(0.055, 0.129, 0.165, 1.000) / RGBA(0.725, 0.788, 0.824, 1.000)", log);
		Assert.Contains("1: skybox camera under: MainCamera", log);
		Assert.Contains("1: terrain _WorldLight: (-0.3, -0.8, 0.6), sun forward (-0.3, -0.8, 0.6)", log);
		// The sky dome's offset is logged exactly once.
		Assert.Single(log, l => l.Contains("sky dome offset from camera"));
		Assert.Contains("1: Water: Tile B for MainCamera, reflection for MainCamera", log);
		Assert.Contains("227: Water: Tile A for MainCamera, reflection for MainCamera", log);
		Assert.Contains("1: Pond: Pond for MainCamera, reflection for MainCamera", log);
		Assert.Contains("1: target frame rate: 30", log);
		Assert.Contains("1: Brute shadow facing: (-0.0, 0.0, 1.0) while the brute faces (0.5, 0.0, 0.9)", log);
		Assert.Contains("1: UI Root scale: 0.00370", log);
		Assert.Contains("1: PreviewCamera rect: (x:0.08, y:0.54, width:0.33, height:0.33) orthographicSize 0.33", log);
		// Resizing at 60 changes both the UI root scale and the preview camera rect.
		Assert.Contains("60: UI Root scale: 0.00417", log);
		Assert.Contains("60: PreviewCamera rect: (x:0.15, y:0.54, width:0.28, height:0.38) orthographicSize 0.38", log);
		Assert.Contains("1: TouchPad collider: trigger True size (240.0, 120.0, 0.0)", log);
		Assert.Contains("1: GameCenter: hidden at (0.0, -60.0, 0.0)", log);
		Assert.Contains("1: Twitter: shown at (0.0, -60.0, 0.0)", log);
		Assert.Contains("1: Options: shown at (0.0, -120.0, 0.0)", log);
		// Tapping Options at 75 shows the options panel in place of the main one, and the second
		// tap at 200 brings the main panel back.
		Assert.Contains("75: panels: OptionsPanel True, MainPanel False", log);
		Assert.Contains("200: panels: OptionsPanel False, MainPanel True", log);
		Assert.Contains("1: ModePopup offers: ScaleKeepingAspect, KeepPixelSize", log);
		// Picking entry 1 reads back as KeepPixelSize, the second mode offered.
		Assert.Contains("90: ModePopup reads: KeepPixelSize", log);
		Assert.Contains("1: Gate collider enabled: False", log);
		Assert.Contains("31: Gate collider enabled: True", log);
		Assert.Contains("81: Gate: Brute entered", log);
		Assert.Contains("132: Gate: Brute left", log);
		Assert.Contains("136: Brute forceOnMesh: False", log);
		Assert.Contains("203: Brute forceOnMesh: True", log);
		string cached = log.Find(l => l.StartsWith("0: ArrowPath cached: "));
		// Substring(21) drops "0: ArrowPath cached: ", which is 21 characters, so the read-back
		// must equal the cached value.
		Assert.Contains("1: ArrowPath read back: " + cached.Substring(21), log);
	}

	[Fact]
	public void TheGizmoPassDrawsEveryGizmoComponentOfTheLevel()
	{
		List<string> log = PlayerTests.Run("gizmos", "30 gizmos");
		foreach(string drawn in new[] { "PlayerTargetFinding on Player(Clone): 35", "Footwork on Model: 12", "CharacterTargetLocator on Model: 1",
			"PlayerAttackManager on Attack: 3", "AIMovementAnimation on Enemy(Clone): 6", "AI_B_Melee_AttackTarget on Brain: 33", "SpawnGroup on SpawnGroup: 16",
			"ArrowAimZoneFollowPlayer on On player: 64", "ArrowLauncher on Launcher: 6", "RangeBase on Sleeper: 25", "ActionAxis on ActionAxis: 3",
			"MaxPositionOnActionCurve on ActionCurve: 2", "BoundsGizmos on Arena: 1", "UICanvas on UI Root: 1", "UICollider on TouchPad: 1" })
		{
			// The gizmos requested at 30 appear on lines numbered 29.
			Assert.Contains("29: gizmos of " + drawn, log);
		}
		Assert.Contains("29: gizmo lines drawn: 469", log);
	}

	[Fact]
	public void DistributorSkipsFaintStatesAndUnknownKeysAndTheForwarderRefusesBadSlides()
	{
		List<string> log = new List<string>();
		// The writer is set before the scene loads, so lines written during loading are captured
		// too.
		Host.logWriter = log.Add;
		Host.Reset();
		GameObject club = null;
		Host.Load(() =>
		{
			GameObject model = Build.Object("Model");
			club = Build.Object("Club", model.transform);
			// A one-second clip played once carries the events at their normalized times.
			AnimationClip clip = Host.MakeClip("swing", 1f, WrapMode.Once);
			Animation animation = model.AddComponent<Animation>();
			animation.AddClip(clip, "swing");
			Build.Set(animation, "clip", clip);
			AnimationProperties properties = model.AddComponent<AnimationProperties>();
			AnimationEntry entry = new AnimationEntry(properties, "swing");
			// With requiredWeight 1 the Disable event is skipped in this scene, as the club still
			// being active at the end shows.
			entry.events.Add(new AnimationEntry.EventTrigger { normalizedTime = 0.1f, stringParameter = "Disable", requiredWeight = 1f });
			foreach(string p in new[] { "SlideForward>>2.5", "SlideForward>>x|0.3", "SlideForward>>1|y", "Unknown>>1" })
			{
				// Count already includes the Disable entry, so the four strings land at 0.3, 0.4,
				// 0.5 and 0.6. 2.5 has no second part, x is no distance, y is no duration and
				// Unknown names no distributor entry, which matches the four messages in order.
				entry.events.Add(new AnimationEntry.EventTrigger { normalizedTime = 0.2f + entry.events.Count * 0.1f, stringParameter = p });
			}
			Build.Set(properties, "entries", new List<AnimationEntry> { entry });
			AnimationEventsDistributor distributor = model.AddComponent<AnimationEventsDistributor>();
			distributor.entries.Add(new DistributionDescription("Disable", new[] { model }));
			distributor.entries.Add(new DistributionDescription("SlideForward", new[] { model }));
			Build.Add<ToggleGameObject>(model, "objectRoot", club);
			model.AddComponent<SlideForwardForwarder>();
		});
		for(int i = 0; i < 30; i++) Host.Step();
		Host.logWriter = Console.WriteLine;
		Assert.True(club.activeSelf);
		Assert.Contains("10: Invalid input data!", log);
		Assert.Contains("13: Couldn't parse Distance!", log);
		Assert.Contains("16: Found distance, but couldn't parse Duration!", log);
		Assert.Contains(log, l => l.StartsWith("18: Warning: error performing animation event OnAnimationEvent Unknown>>1:"));
	}

	[Fact]
	public void CachingAnotherCurveReplacesTheStoredPiecesInItsOrder()
	{
		Host.Reset();
		CurveCache cache = null;
		Host.Load(() => cache = Build.Object("Path").AddComponent<CurveCache>());
		Line line = new Line(Vector3.zero, new Vector3(0f, 0f, 4f));
		Bezier bezier = new Bezier(Vector3.zero, Vector3.one, Vector3.up, Vector3.right, 2f, Vector3.one, Vector3.up, Vector3.forward, Vector3.right, Vector3.up);
		cache.CacheCurve(new CompoundedCurve(new ICurve[] { line, bezier, line }));
		// The second CacheCurve replaces the first curve's three stored pieces with two, in the
		// new order.
		cache.CacheCurve(new CompoundedCurve(new ICurve[] { bezier, line }));
		List<ICurve> back = new List<ICurve>(cache.GetCurveFromCache().GetCurves());
		// The cache child holds one component per piece.
		Assert.Equal(2, cache.transform.Find("Cache").GetComponents<MonoBehaviour>().Length);
		Assert.Equal(2, back.Count);
		Bezier b = (Bezier)back[0];
		// The stored bezier comes back with its control and derived points unchanged.
		Assert.Equal(new[] { bezier.controlPoint2, bezier.fp1, bezier.q2 }, new[] { b.controlPoint2, b.fp1, b.q2 });
		Assert.Equal(4f, ((Line)back[1]).length);
	}

	[Fact]
	public void APopupValueNamingNoMemberReadsAsTheFirstAndOnlyEnumsFillAList()
	{
		Host.Reset();
		UIPopupList list = null;
		Host.Load(() => list = Build.Object("Popup").AddComponent<UIPopupList>());
		list.value = new UnlocalizedStringItem("KeepPixelSize");
		Assert.Equal(UICanvas.Mode.KeepPixelSize, list.GetCurrentValue<UICanvas.Mode>());
		// Stretch names no mode, so it reads as the first one, ScaleKeepingAspect.
		list.value = new UnlocalizedStringItem("Stretch");
		Assert.Equal(UICanvas.Mode.ScaleKeepingAspect, list.GetCurrentValue<UICanvas.Mode>());
		// int is not an enum type, so populating from it throws.
		Assert.Throws<ArgumentException>(() => list.PopulateFromEnum<int>());
	}
}
