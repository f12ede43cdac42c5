/*
 * Receives hits for a character. GetHit drops any hit that arrives before the grace timer expires,
 * runs the damage modifiers, stamps the owning Combatant as victim and raises the character's
 * received-damage event. The collider is switched off while the character's status is not active,
 * unless disableColliderOnDeath is false.
 */
using UnityEngine;

public class CombatDamageCollider : MonoBehaviour {

	public CharacterEvents characterEvents; 
	public bool disableColliderOnDeath = true;
	public DamageModifier[] modifiers = new DamageModifier[0];
	public float graceTime = 0.2f;
	private Timer graceTimer;
	
	
	Collider _attachedCollider;
	Collider attachedCollider
	{
		get
		{
			if (_attachedCollider == null)
			{
				_attachedCollider = collider;
			}
			return _attachedCollider;
		}
	}
	
	void Start () {
		characterEvents.deathEvent += Die;
		characterEvents.statusChangeEvent += OnStatusChanged;
		// Start arms the timer as well, so a hit is accepted only once graceTimer.expired reports
		// true.
		graceTimer = new Timer(graceTime);
	}

	/// <summary>
	/// Unsubscribes, so the character's events stop calling this component once it is destroyed.
	/// </summary>
	void OnDestroy () {
		characterEvents.deathEvent -= Die;
		characterEvents.statusChangeEvent -= OnStatusChanged;
	}

	public void OnStatusChanged(CharacterGameStatus newStatus)
	{
        if (gameObject == null) { return; }
        if (!disableColliderOnDeath) { return; }
        
		if (newStatus != CharacterGameStatus.active)
		{
		    if (attachedCollider != null)
		    {
				attachedCollider.enabled = false;
		    }
		}
        else
        {
            if (attachedCollider != null)
            {
                attachedCollider.enabled = true;
            }
        }
	}

	private Combatant _owner;
    public Combatant owner
    {
	    get
	    {
		    if (_owner == null)
		    {
			    _owner = transform.GetComponentInParents<Combatant>();
		    }
		    return _owner;
	    }
    }

	public void Die(DamageInfo damageInfo)
	{
        
	}

	public DamageInfo GetHit(DamageInfo damageInfo)
	{
		if (!graceTimer.expired)
		{
			damageInfo.damageResult = DamageResult.Ignored;
			return damageInfo;
		}
		// Each accepted hit restarts the window: with graceTime 0.2, a second hit 0.1 s later
		// comes back Ignored without raising any event.
		graceTimer = new Timer(graceTime);
	    
	    
	    foreach (DamageModifier behaviour in modifiers)
	    {
		    damageInfo = behaviour.Modify(damageInfo);
	    }
	    
        if (owner != null && owner.gameObject != null)
        {
            damageInfo.victim = owner;
        }
        



        characterEvents.OnReceivedDamage(damageInfo);
		
		return damageInfo;
	    
		
        
	}

}
