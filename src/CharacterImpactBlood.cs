using UnityEngine;
using System.Collections.Generic;



public class CharacterImpactBlood : MonoBehaviour
{
    public GameObject blood;
    public List<GameObject> splats;
    
    public GameObject bloodSplat;
    public LayerMask groundLayer;

    public Transform owner;
    public float bloodDistance = 5.0f;

    /// <summary>
    /// Sprays blood at the impact point, then casts a ray toward the ground along the impact
    /// direction to place a splat.
    /// </summary>
    public void DoEffect(CombatImpactInfo impactInfo)
    {
        GameObject bloodSpray = (GameObject) Instantiate(blood, impactInfo.impactPoint, Quaternion.identity);
        
        // Without an owner, the freshly spawned spray's transform is used instead.
        Transform ownerTrans = (owner != null) ? owner.transform : bloodSpray.transform;
        Vector3 splatVector = impactInfo.impactVector;
        Plane ownerPlane = new Plane(-ownerTrans.forward, ownerTrans.position);
        Vector3 projectedSplatVector = ownerPlane.ProjectDirection(splatVector);
        // No matter what the bloodspray will fly forward - There may be an issue with this behaviour as blood should fly up from ground sometimes
        // But hard to have bloodspray fly upwards when the blow came from below...
        bool noProjection = true; 
        
       
        Vector3 finalSplat= (noProjection) ? splatVector : projectedSplatVector;
        
        // Clamp the bloodspray vector in the up direction so it doesn't fly up into the air.
        finalSplat.y = Mathf.Min( finalSplat.y, -0.8f );
        
        RaycastHit hit;
        

        // Ground must lie within 20 units along that ray, or no splat is placed.
        if (Physics.Raycast(impactInfo.impactPoint, finalSplat, out hit, 20, groundLayer.value))
        {
            Quaternion rot = Quaternion.LookRotation(hit.normal);
            if (splats.Count > 0)
            {
                // The splat is lifted 5 cm along world up, not along the hit normal.
                Instantiate(splats[Random.Range(0, splats.Count)], hit.point + new Vector3(0, 0.05f, 0), rot);
            }
        }
        
        
    }

}
