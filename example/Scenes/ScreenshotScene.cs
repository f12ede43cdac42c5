// Scene "screenshot": ArrowRainForScreenshot (job 11) on the arrows scene's range, asking its launcher for a rain from its
// start: the first after initialOffset, each next after minimumInterval plus up to maxDeviation. The log tells each volley
// started and the arrows' sounds.
using System.Collections.Generic;
using UnityEngine;
using B = Build;

public static class ScreenshotScene
{
	public static void Build()
	{
		PlayerPrefab.Level();
		ArrowLauncher launcher = ArrowsScene.Range(false);
		B.Add<ArrowRainForScreenshot>(B.Object("Screenshot rain"), "initialOffset", 1f, "minimumInterval", 3f, "maxDeviation", 1f,
			"launchers", new List<ArrowLauncher> { launcher });
	}
}
