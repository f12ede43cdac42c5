using System.Collections.Generic;

/// <summary>
/// A path made of curve pieces in order.
/// </summary>
public class CompoundedCurve
{
	private List<ICurve> curves;

	public CompoundedCurve(IEnumerable<ICurve> curves)
	{
		this.curves = new List<ICurve>(curves);
	}

	public IEnumerable<ICurve> GetCurves()
	{
		return curves;
	}
}
