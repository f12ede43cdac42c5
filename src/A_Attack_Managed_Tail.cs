/// <summary>
/// The recovery animation after a managed attack: the tail PlayerAttackManager names for its current attack.
/// </summary>
public class A_Attack_Managed_Tail : AnimatedAction
{
	public void Act()
	{
		animator.CrossFade(GetComponent<PlayerAttackManager>().GetAttackTail(), 0.1f);
	}
}
