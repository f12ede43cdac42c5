/*
 * Plays a hurt animation chosen by the side an impact comes from. It uses the referenced Animation
 * component and keeps isPlaying true until that clip stops.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AI_A_GetHitDirectional : AI_A_GetHit {
	public Animation animation;
	
	public string[] hurtAnimationsRight = new string[] {"gethit1", "gethit2"};
	public string[] hurtAnimationsLeft = new string[] {"gethit1", "gethit2"};

	protected override IEnumerator DoGetHit (DamageInfo damageInfo) {
		
		string[] hurtAnimations = GetDirectionalAnimations(damageInfo);
		currentAnimation = Collections.PickRandom(hurtAnimations);
		AnimationState anis = animation[currentAnimation];
		anis.normalizedTime = 0f;
		animation.CrossFade(currentAnimation);
		isPlaying = true;
		
		while (animation.IsPlaying(currentAnimation)) {
			yield return null;
		}
		isPlaying = false;
	}
	
	private string[] GetDirectionalAnimations (DamageInfo damageInfo) {
		Vector3 normalizedRight = trans.right.FlattenY().normalized;
		Vector3 normDirection = damageInfo.impactInfo.impactVector.FlattenY().normalized;
		
		// The flattened impact vector is compared with the character's flattened right axis. A
		// positive dot selects hurtAnimationsLeft; zero or negative selects hurtAnimationsRight.
		float rightDotDirection = Vector3.Dot(normalizedRight, normDirection);
		if (rightDotDirection > 0) {
			return hurtAnimationsLeft;
		}
		return hurtAnimationsRight;
	}
}
