/*
 * Base hit reaction. Start subscribes DoAction to the character's damage event, and each call to
 * DoAction starts the DoGetHit coroutine, which subclasses override to play a reaction and set
 * isPlaying.
 */
using UnityEngine;
using System.Collections;

public class AI_A_GetHit : AnimatedAction {
	
	bool _isPlaying;
	public bool isPlaying {
		get {
			return _isPlaying;
		}
		protected set {
			_isPlaying = value;
		}
	}
	
	protected string currentAnimation = string.Empty;

	// Reacts to every hit the character receives.
	void Start () {
		character.GetComponentInChildren<CharacterEvents>().damageEvent += DoAction;
	}

	public virtual void DoAction (DamageInfo damageInfo) {
		StartCoroutine("DoGetHit", damageInfo);
	}
	
	protected virtual IEnumerator DoGetHit (DamageInfo damageInfo) {
		yield return null;
	}

}
