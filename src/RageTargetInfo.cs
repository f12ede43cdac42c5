/*
 * Tracks rage events for one character. Activated and deactivated events arrive through GameEvents
 * while the component is enabled. Every instance marks a rage in progress. The instance whose
 * combatant is the target also stores the attack details and makes its CharacterStatus
 * invulnerable until the rage ends.
 */
using UnityEngine;

public class RageTargetInfo : MonoBehaviour
{
    private Combatant _combatant;
    private CharacterStatus _characterStatus;

    protected Combatant combatant
    {
        get
        {
            if (_combatant == null)
            {
                // Found in the parents on first use and cached.
                _combatant = transform.GetComponentInParents<Combatant>();
            }

            return _combatant;
        }
    }

    private CharacterStatus characterStatus
    {
        get
        {
            return _characterStatus = _characterStatus ?? transform.GetComponentInParents<CharacterStatus>();
        }
    }

    /// <summary>
    /// Set by every listener for any rage, while IsRageTarget is set only on the targeted
    /// character.
    /// </summary>
    public bool RageInProgress { get; private set; }

    public bool IsRageTarget { get; private set; }

    public bool IsDeadManWalking { get; private set; }

    public Combatant Attacker { get; private set; }

    public Rage.RageAttackType AttackType { get; private set; }

    public DamageInfo LastDamageInfo { get; private set; }

    public Vector3 TargetPosition { get; private set; }

    void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable keeps disabled objects from handling
        // rage events.
        GameEvents.Subscribe<Rage.RageActivatedEvent>(OnRageActivated);
        GameEvents.Subscribe<Rage.RageDeactivatedEvent>(OnRageDeactivated);
    }

    void OnDisable()
    {
        GameEvents.Unsubscribe<Rage.RageActivatedEvent>(OnRageActivated);
        GameEvents.Unsubscribe<Rage.RageDeactivatedEvent>(OnRageDeactivated);
    }

    void OnRageActivated(Rage.RageActivatedEvent activatedEvent)
    {
        // IsRageTarget holds until the rage ends, so an activation during it is ignored here.
        if (IsRageTarget)
        {
            Debug.LogWarning("Registering a Rage Event when one is already active! Ignoring...");
            return;
        }

        RageInProgress = true;

        // Compares the event's target with this character's own combatant.
        if (activatedEvent.target == combatant)
        {
            IsRageTarget = true;
            AttackType = activatedEvent.attackType;
            LastDamageInfo = activatedEvent.damageInfo;
            Attacker = activatedEvent.attacker;
            TargetPosition = activatedEvent.targetPosition;

            // Uses this component as the key for the request, and the same key releases it when
            // the rage ends.
            characterStatus.RequestInvulnerable(this);
        }
    }

    void OnRageDeactivated(Rage.RageDeactivatedEvent deactivatedEvent)
    {
        RageInProgress = false;
        if (IsRageTarget)
        {
            IsRageTarget = false;
            characterStatus.ReleaseInvulnerable(this);
        }
    }
    
    void RageDie()
    {
        // Nothing in this class clears this flag once it is set.
        IsDeadManWalking = true;
    }
}
