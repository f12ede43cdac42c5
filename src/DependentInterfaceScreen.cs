using System.Collections.Generic;

/// <summary>
/// A screen that names the dependencies it needs.
/// </summary>
public abstract class DependentInterfaceScreen : InterfaceScreen
{
	public abstract List<InterfaceDependency> OnDefineDependencies();
}
