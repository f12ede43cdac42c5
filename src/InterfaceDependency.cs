/// <summary>
/// Something a DependentInterfaceScreen needs before it moves on.
/// </summary>
public abstract class InterfaceDependency
{
	public abstract bool IsMet { get; }
}
