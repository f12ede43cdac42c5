/// <summary>
/// The recovery animation after a managed attack.
/// </summary>
public class A_Attack_Managed_Tail : AnimatedAction
{
	public void Act()
	{
		throw new System.NotImplementedException();
	}
}
