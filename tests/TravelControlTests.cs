/*
 * Checks that a direction set on a TravelControl holds for the current frame and is reset to zero
 * by the next host step.
 */
using UnityEngine;
using Xunit;

public class TravelControlTests
{
	[Fact]
	public void DirectionLastsExactlyOneFrame()
	{
		Host.Reset();
		TravelControl travel = null;
		Host.Load(() => travel = Build.Add<TravelControl>(Build.Object("Traveller")));
		Host.Step();
		travel.SetTravelDirection(Vector3.forward);
		Assert.Equal(Vector3.forward, travel.travelDirection);
		Host.Step();
		Assert.Equal(Vector3.zero, travel.travelDirection);
	}
}
