using UnityEngine;

/// <summary>
/// Plays the reaction to a blocked hit from its start; busy while it plays.
/// </summary>
public class A_TakeHit_Block : AnimatedAction
{
	[SerializeField]
	private string hitAnimation = "block_hit";

	public bool isBusy
	{
		get { return animator.IsPlaying(hitAnimation); }
	}

	public void Act(DamageInfo damageInfo)
	{
		animator[hitAnimation].time = 0f;
		animator.CrossFade(hitAnimation, 0.05f);
	}
}
