/*
 * Plays a random hurt clip from the start on the mapped animator and waits until it stops or
 * reaches its end. It then fades the clip out over 0.1 seconds and clears isPlaying.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AI_A_GetHit_Simple : AI_A_GetHit {
	public string[] hurtAnimations = new string[] {"gethit1", "gethit2"};
	
	
	protected override IEnumerator DoGetHit (DamageInfo damageInfo) {
		currentAnimation = Collections.PickRandom(hurtAnimations);
		AnimationState anis = animator[currentAnimation];
		anis.normalizedTime = 0f;
		animator.CrossFade(currentAnimation, 0.3f);
		isPlaying = true;
		while (animator.IsPlaying(currentAnimation) && anis.normalizedTime < 1f) {
			yield return null;
		}
		animator.Blend(currentAnimation, 0f, 0.1f);
		isPlaying = false;
	}
}
