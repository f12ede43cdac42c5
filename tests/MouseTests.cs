/*
 * Runs the mouse scene and checks that a quick press counts as one click and two presses three
 * steps apart as one double click. A press followed by a move counts as one drag, which starts at
 * the move and stops a step after the release.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MouseTests
{
	[Fact]
	public void ClickDoubleClickAndDragAreEachReportedOnce()
	{
		List<string> log = PlayerTests.Run("mouse", new[] { "10 hold Mouse0", "12 release Mouse0", "40 hold Mouse0", "41 release Mouse0", "43 hold Mouse0",
			"44 release Mouse0", "70 mouse 100 100", "71 hold Mouse0", "75 mouse 140 100", "85 release Mouse0" });
		Assert.Equal(1, log.FindAll(l => l.EndsWith(": click Select")).Count);
		Assert.Equal(1, log.FindAll(l => l.EndsWith(": double click Select")).Count);
		Assert.Contains("75: start drag Select at (100.0, 100.0, 0.0)", log);
		Assert.Contains("86: stop drag Select at (140.0, 100.0, 0.0)", log);
	}
}
