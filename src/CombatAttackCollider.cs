/*
 * Turns a weapon's trigger collider into hits. SetLethal adds the collider and clears the list of
 * damage colliders already struck. Each enemy damage collider the trigger then enters gets one
 * hit, built from the weapon's damage info. Each hit passes through the optional impact finder and
 * the damage modifiers before reaching the target. Any damage the owner takes calls SetUnlethal,
 * which cuts the attack off.
 */
using UnityEngine;
using System.Collections.Generic;

public class CombatAttackCollider : MonoBehaviour
{
    public Weapon weapon;
    public CharacterEvents characterEvents;
    
    public List<CharacterState> requiredStates = new List<CharacterState>();
    
    public CombatImpactFinder impactFinder;
    
    private Combatant _owner;
    private Combatant owner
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


    private ColliderAdder _col;
    private ColliderAdder col
    {
        get
        {
            if (_col == null)
            {
                _col = GetComponent<ColliderAdder>();
            }
            return _col;
        }
    }

    public DamageModifier[] modifiers = new DamageModifier[0];

    [SerializeField] private HitDirection currentAttackDirection = HitDirection.none;

    void Awake()
    {
        SetUnlethal();
        characterEvents.damageEvent += Interrupt;
    }

    /// <summary>
    /// Damage colliders already hit during the current lethal window; SetLethal clears it, so each
    /// collider is hit at most once per swing.
    /// </summary>
    List<CombatDamageCollider> hittees = new List<CombatDamageCollider>();

    public void Interrupt(DamageInfo damageInfo)
    {
        SetUnlethal();
    }

    public void SetHitDir(string hitDir)
    {
        // Enum.Parse is case-sensitive here and throws on a name that is not a HitDirection.
        currentAttackDirection = (HitDirection) System.Enum.Parse(typeof(HitDirection),hitDir);
    }
    public void SetLethal()
    {
        hittees.Clear();
		col.AddCollider();
        if ( impactFinder != null )
        {
            impactFinder.SetLethal();
        }
    }

    public void SetUnlethal()
    {
        col.RemoveCollider();
        if ( impactFinder != null )
        {
            impactFinder.SetUnlethal();
        }
    }

    bool CheckValid()
    {
        // An empty requiredStates list means always valid; otherwise at least one listed state
        // must be active.
        if (requiredStates.Count == 0) { return true; }
        
        foreach (CharacterState cs in requiredStates)
        {
            if (cs.isActive) { return true; }
        }
        
        return false;
    }

    void OnTriggerEnter(Collider other)
    {
        if (!CheckValid()) { return; }
        
        CombatDamageCollider cdc = other.gameObject.GetComponent<CombatDamageCollider>();
        if (cdc != null)
		{
            Combatant cdcOwner =   cdc.owner;
			// Hits are dropped when the collider has no owner, belongs to the same faction, or
			// belongs to the attacker itself.
			if (cdcOwner == null || cdcOwner.entity.faction == owner.entity.faction || cdcOwner == owner)   // dont hurt your own team
			{
				return;
			}
			
			if (!hittees.Contains(cdc))
			{
				hittees.Add(cdc);
			    CalculateImpact(cdc);
            }
        }
    }

    void CalculateImpact(CombatDamageCollider cdc)
    {
        DamageInfo info = weapon.damageInfo;
        
        
        if (impactFinder != null)
        {
            // If we have an impact finder, use it
            info.impactInfo = impactFinder.CalculateImpact(cdc);    
            
        }
        else
        {
            // Otherwise, we just assume that the character is standing straight and is hit in its chest
            Vector3 impactVector = Math.FlattenY(cdc.owner.transform.right);    
            // Without a finder, the impact sits 1.3 units above the target's origin and points
            // along its flattened right axis.
            info.impactInfo = new CombatImpactInfo(cdc.owner.transform.position + Vector3.up * 1.3f, impactVector);
        }
        
        
        // Pass all the damage modifiers (Headshots, backstabs, critical strikes, ...)
        for (int i = 0; i < modifiers.Length; i++)
        {
            // Modifiers run in array order, each receiving the previous one's result.
            info = modifiers[i].Modify(info);
        }
        
        // Set hit direction
        info.hitDirection = currentAttackDirection;
        
        // Init hit
        cdc.GetHit(info);
    }

    void OnDrawGizmos()
    {
        // Draws the current sphere collider as a half-transparent red sphere, only while one
        // exists.
        if (col == null || col.currentCollider == null) { return; }
        
        SphereCollider sc = col.currentCollider as SphereCollider;
        if (sc != null)
        {
            Color tc = Color.red;
            Gizmos.color = new Color(tc.r, tc.g, tc.b, 0.5f);
            Gizmos.DrawSphere(sc.transform.position + sc.center, sc.radius);
        }

    }
}
