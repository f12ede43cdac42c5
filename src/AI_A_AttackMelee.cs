/*
 * Plays a randomly picked melee attack clip in a coroutine, then keeps isPlaying true for
 * waitAfterAttack more seconds. WaitUntilReady lets callers yield until the whole sequence is
 * done, and StopAttack cancels it and fades the clip out.
 */
using UnityEngine;
using System.Collections;

public class AI_A_AttackMelee : AnimatedAction {
	[SerializeField]
	CharacterEvents characterEvents;

	public string[] attackAnimations = new string[] { "attack1", "attack2" };
	
	public void StartAttack () {
		StartCoroutine("DoAttack");
	}
	public void StopAttack () {
		StopCoroutine("DoAttack");
		if (currentAnimation != string.Empty && animator) {
			// Adding one to normalizedTime pushes the clip past its end before it is blended to
			// zero weight over 0.1 seconds.
			animator[currentAnimation].normalizedTime++;
			animator.Blend(currentAnimation, 0f, 0.1f);
		}
		isPlaying = false;
		animPlaying = false;
	}
	
	public float waitAfterAttack;
	string currentAnimation = string.Empty;
	
	bool _isPlaying;
	public bool isPlaying {
		get {
			return _isPlaying;
		}
		private set {
			_isPlaying = value;
		}
	}
	
	/// <summary>
	/// Covers only the clip itself, while isPlaying also covers the wait that follows it.
	/// </summary>
	public bool animPlaying;
	
	IEnumerator DoAttack () {
		currentAnimation = Collections.PickRandom(attackAnimations);
		AnimationState anis = animator[currentAnimation];
		anis.normalizedTime = 0f;
		animator.CrossFade(currentAnimation, 0.3f);
		isPlaying = true;
		animPlaying = true;
		while (animator.IsPlaying(currentAnimation) && anis.normalizedTime < 1f) {
			yield return null;
		}
		
		animPlaying = false;
		animator.Blend(currentAnimation, 0f, 0.1f);
		
		Timer timer = new Timer(waitAfterAttack);
		while (timer) {
			yield return null;
		}
		
		isPlaying = false;
	}
	
	public Coroutine WaitUntilReady () {
		return StartCoroutine("WaitForReady");
	}
	
	IEnumerator WaitForReady () {
		while (isPlaying) {
			yield return null;
		}
	}
}
