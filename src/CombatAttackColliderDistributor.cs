/*
 * Routes SetLethal and SetUnlethal calls to attack colliders by string identifier. It uses a
 * lookup built in Awake from the serialized mappings; identifiers with no mapping are ignored.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
 

public class CombatAttackColliderDistributor: MonoBehaviour {

    [Serializable()]
    internal class ColliderMapper
    {
        public CombatAttackCollider collider;
        public string identifier = string.Empty;
    }
    
    [SerializeField] private List<ColliderMapper> weaponColliderMappings = new List<ColliderMapper>();
    private Dictionary<string,CombatAttackCollider> colliderDict = new Dictionary<string,CombatAttackCollider>();
    
    void Awake()
    {
        foreach (ColliderMapper cm in weaponColliderMappings)
        {
            // Dictionary.Add throws on a repeated key, so each identifier must be unique across
            // the mappings.
            colliderDict.Add(cm.identifier, cm.collider);
        }
        
    }
    
    
    public void SetLethal( string identifier )
    {
       if (colliderDict.ContainsKey(identifier))
       {
           colliderDict[identifier].SetLethal();
       }
    }

    public void SetUnlethal( string identifier )
    {
        if (colliderDict.ContainsKey(identifier))
        {
            colliderDict[identifier].SetUnlethal();
        }
    }
    
}
