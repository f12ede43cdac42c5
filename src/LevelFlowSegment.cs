/*
 * Dependent screen with no dependencies: each call builds and returns a new empty list.
 */
using System.Collections.Generic;

public class LevelFlowSegment : DependentInterfaceScreen
{
	public override List<InterfaceDependency> OnDefineDependencies ()
	{
		return new List<InterfaceDependency>();
	}
}
