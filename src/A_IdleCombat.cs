/// <summary>
/// The combat idle: plays only an idle sound.
/// </summary>
public class A_IdleCombat : AnimatedAction
{
	public void Act()
	{
		throw new System.NotImplementedException();
	}
}
