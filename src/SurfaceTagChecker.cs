/// <summary>
/// A grounded check that also tells the tag of the surface below, or an empty string off the
/// ground.
/// </summary>
public class SurfaceTagChecker : GroundedChecker
{
	public string surfaceTag
	{
		get { return isGrounded ? groundHit.collider.tag : string.Empty; }
	}
}
