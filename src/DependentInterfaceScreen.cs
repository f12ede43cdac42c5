using System.Collections.Generic;

/// <summary>
/// A screen that names the dependencies it needs and moves on ("Next") once they are met: at once
/// when it names none.
/// </summary>
public abstract class DependentInterfaceScreen : InterfaceScreen
{
	public abstract List<InterfaceDependency> OnDefineDependencies();

	protected override void Activate()
	{
		base.Activate();
		// No screen names a dependency yet, so waiting for one is not written.
		if(OnDefineDependencies().Count > 0)
			throw new System.NotImplementedException();
		SendEvent("Next");
	}
}
