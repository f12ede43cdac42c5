/// <summary>
/// Something a DependentInterfaceScreen needs.
/// </summary>
public class InterfaceDependency
{
}
