/*
 * Lets two objects exchange hits. HitOpponent builds a new 10-point melee DamageInfo and passes it
 * to the opponent, which raises it through its CharacterEvents.
 */
using UnityEngine;

public class FakeCombatant : MonoBehaviour {
	
	public CharacterEvents characterEvents;
	
	DamageInfo damageInfo {
		get {
			return new DamageInfo(DamageType.melee, 10f);
		}
	}
	
	public FakeCombatant opponent;
	
	public void GetHit (DamageInfo damageInfo) {
		characterEvents.OnReceivedDamage(damageInfo);
	}
	
	public void HitOpponent () {
		if (opponent == null) return;
		opponent.GetHit(damageInfo);
	}
}
