using UnityEngine;

public class CharacterImpactBlock : MonoBehaviour
{
    public GameObject blockEffect;

    /// <summary>
    /// Spawns the effect unrotated at the impact point. Nothing here parents or destroys it.
    /// </summary>
    public void DoEffect(CombatImpactInfo impactInfo)
    {
        // You hit a blocked part with a melee weapon. Deal reduced damage and play a blocked effect between the two players
        Instantiate(blockEffect, impactInfo.impactPoint, Quaternion.identity);
    }
}
