/// <summary>
/// Plays the reaction to a blocked hit.
/// </summary>
public class A_TakeHit_Block : AnimatedAction
{
	public bool isBusy
	{
		get { throw new System.NotImplementedException(); }
	}

	public void Act(DamageInfo damageInfo)
	{
		throw new System.NotImplementedException();
	}
}
