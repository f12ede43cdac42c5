using System.Collections;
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
		StartCoroutine(WaitForDependencies(OnDefineDependencies()));
	}

	private IEnumerator WaitForDependencies(List<InterfaceDependency> dependencies)
	{
		foreach(InterfaceDependency dependency in dependencies)
		{
			while(!dependency.IsMet)
			{
				yield return null;
			}
		}
		SendEvent("Next", true);
	}
}
