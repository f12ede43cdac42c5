/// <summary>
/// The player's chained attack, played as PlayerAttackManager names it; busy until its clip has played, and then
/// the manager hears that it finished.
/// </summary>
public class A_Attack_Managed : AnimatedAction
{
	private PlayerAttackManager _attackManager;
	private PlayerAttackManager attackManager
	{
		get { return _attackManager = _attackManager ?? GetComponent<PlayerAttackManager>(); }
	}

	private string attack;

	public bool isBusy
	{
		get { return attack != null; }
	}

	public void Act()
	{
		attackManager.OnAttackStarted();
		attack = attackManager.GetAttack();
		animator.CrossFade(attack, 0.1f);
	}

	/// <summary>
	/// Runs after the animation has advanced this frame.
	/// </summary>
	private void LateUpdate()
	{
		if (attack != null && !animator.IsPlaying(attack))
		{
			attack = null;
			attackManager.OnAttackFinished();
		}
	}
}
