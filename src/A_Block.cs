/// <summary>
/// Holds or lowers the shield from the defence input.
/// </summary>
public class A_Block : AnimatedAction
{
	public void Act(DefenceInput input)
	{
		throw new System.NotImplementedException();
	}
}
