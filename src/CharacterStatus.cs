using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds health and the immortal and invulnerable flags, and turns damage events into health loss
/// and death.
/// </summary>
public class CharacterStatus : MonoBehaviour
{

	// STATUS
	
    public bool immortal = false; // Can't die
    public bool invulnerable = false; // Can't be hurt

    /// <summary>
    /// The flags are counted per requester. Each flag stays true while at least one requester holds
    /// it, and a requester that asks twice counts once.
    /// </summary>
    private List<MonoBehaviour> immortalRequesters;
    private List<MonoBehaviour> invulnerableRequesters;

    public void RequestInvulnerable(MonoBehaviour requester)
    {
        if (invulnerableRequesters == null) { invulnerableRequesters = new List<MonoBehaviour>(); }
        if (!invulnerableRequesters.Contains(requester)) { invulnerableRequesters.Add(requester); }
        invulnerable = invulnerableRequesters.Count > 0;
    }

    public void ReleaseInvulnerable(MonoBehaviour requester)
    {
        if (invulnerableRequesters == null) { invulnerableRequesters = new List<MonoBehaviour>(); }
        // Releasing a requester that never asked does nothing, because Remove only returns false.
        invulnerableRequesters.Remove(requester);
        invulnerable = invulnerableRequesters.Count > 0;
    }
    
    public void RequestImmortal(MonoBehaviour requester)
    {
        if (immortalRequesters == null) { immortalRequesters = new List<MonoBehaviour>(); }
        if (!immortalRequesters.Contains(requester)) { immortalRequesters.Add(requester); }
        immortal = immortalRequesters.Count > 0;
    }

    public void ReleaseImmortal(MonoBehaviour requester)
    {
        if (immortalRequesters == null) { immortalRequesters = new List<MonoBehaviour>(); }
        immortalRequesters.Remove(requester);
        immortal = immortalRequesters.Count > 0;


    }
    
    // STATE
    
    private CharacterGameStatus _gameStatus;
    public CharacterGameStatus gameStatus
    {
        get { return _gameStatus; }
        private set { _gameStatus = value; }
    }
    
    // STATS

    public float maxHealth = 100.0f; //Max hitpoints
    public float health = 100.0f; // Current hitpoints

    public enum HealthStatus
    {
        alive, dead
    }

    // Call any required events
    public CharacterEvents characterEvents;

    void Start()
    {
        
        characterEvents.damageEvent += DoHarm;

        // Only listeners that subscribed before this Start runs see the initial active status.
        ChangeGameStatus(CharacterGameStatus.active);
    }


    
    void ChangeGameStatus(CharacterGameStatus newStatus)
    {
        gameStatus = newStatus;
        characterEvents.OnStatusChanged(newStatus);
    }

	public void DoHarm( DamageInfo damageInfo ) 
    {
        damageInfo.victim = GetComponent<Combatant>();
        
        // An instant kill goes through invulnerability.
        if (invulnerable && !damageInfo.instantKill) { return; }
        
        if (damageInfo.instantKill)
        {
            // An instant kill deals exactly the remaining health (37 damage at 37 health) and
            // cannot be blocked.
            damageInfo.damage = health;
            damageInfo.canBeBlocked = false;
            damageInfo.damageResult = DamageResult.Success;
        }        //Instant kill override
        
        if (damageInfo.damageResult == DamageResult.Ignored) 
        {
            return;
        }

        //Modify the harm to the number we actually take
        float effectiveDamage = damageInfo.damage;
        
        // Dont let us lose more health than we actually have!
        if (effectiveDamage > health) { effectiveDamage = health; }        
        
        //Modify hitpoints
        health -= effectiveDamage;
        // effectiveDamage is capped at the remaining health: 30 damage at 20 health records 20 and
        // leaves 0.
        damageInfo.effectiveDamage = effectiveDamage;
        
        //Check for minimum hitpoints
        if (health < 0)
        {
            health = 0;
        }  
        // Invoke damage event
        if ( (health <= 0 && !immortal) || damageInfo.instantKill)
        {
            // Call final damage to get amount
            OldGameEvents.damageEvent.Invoke(damageInfo);
            
            // Do handling of death
            Die(damageInfo);
        }
        else
        {
            // Call non-fatal damage
            OldGameEvents.damageEvent.Invoke(damageInfo);
            
        }

        
    }

    /// <summary>
    /// An immortal character stays at 0 health without dying, unless the hit is an instant kill.
    /// Die unhooks DoHarm, so no later damage event reaches this status.
    /// </summary>
    void Die( DamageInfo damageInfo )
    {
        // The status is set to dead before the death and status events fire, so handlers can read
        // it.
        gameStatus = CharacterGameStatus.dead;

        // Unhook damage event to make sure nothing counts damage to our corpse
        characterEvents.damageEvent -= DoHarm;
        

        // Invoke death event
        characterEvents.OnDied(damageInfo);

        // Also invoke status change event
        characterEvents.OnStatusChanged(gameStatus);
    }

    public void AddHealth( float amount ) 
    {
        // Healing is capped at maxHealth. It never changes gameStatus, so a dead character stays
        // dead.
        health = Mathf.Min(health + amount, maxHealth);
    }
}
