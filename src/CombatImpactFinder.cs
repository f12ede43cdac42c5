using UnityEngine;

// An impact finder provides an impact point and an impact vector when a hit is made

public abstract class CombatImpactFinder : MonoBehaviour
{
    public LayerMask impactLayers;
    
    public abstract CombatImpactInfo CalculateImpact(CombatDamageCollider other);
    
    /// <summary>
    /// Called when the attack collider turns lethal or unlethal. The defaults do nothing.
    /// </summary>
    public virtual void SetLethal()
    {
        
    }

    public virtual void SetUnlethal()
    {
        
    }

    

    
}
