/*
 * Plays an impact or block sound through CharacterSoundEffects for damage and death events, unless
 * the hit is Ignored or its sound name is empty. Sets are indexed by damageType at Start. When a
 * type has no set, the first set's impactSound is used. The sound is flagged as a death sound when
 * the victim is already dead.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable()]
public class CharacterImpactSoundSet
{
    public DamageType damageType;
    public string impactSound = "impact";
    public string blockSound = "block";
}

public class CharacterImpactSounds : MonoBehaviour
{
    [SerializeField] private CharacterEvents characterEvents;
    
    [SerializeField] private List<CharacterImpactSoundSet> impactSoundSets = new List<CharacterImpactSoundSet>();
    
    
    // PRIVATE FIELDS

    #region Caches

    private CharacterSoundEffects sfx;

    #endregion
    
    private Dictionary<DamageType,CharacterImpactSoundSet> impactSoundsDic = new Dictionary<DamageType,CharacterImpactSoundSet>();
    
    
    // LIFECYCLE
    

    void Start()
    {
        characterEvents.damageEvent += PlayImpactSound;
        characterEvents.deathEvent += PlayImpactSound;
        sfx = GetComponent<CharacterSoundEffects>();
        foreach (CharacterImpactSoundSet iss in impactSoundSets)
        {
            // Dictionary.Add throws on a repeated key, so each damageType may have only one set.
            impactSoundsDic.Add(iss.damageType,iss);
        }
    }
    

    // PUBLIC METHODS

    #region Event Handlers

    public void PlayImpactSound( DamageInfo damageInfo )
    {
        if (damageInfo.damageResult == DamageResult.Ignored) { return; }
        
        
        DamageType damageType = damageInfo.damageType;
        // The fallback needs at least one set, and it plays its impact sound even for blocked
        // hits.
        CharacterImpactSoundSet soundSet = impactSoundSets[0];
        string impactSound = soundSet.impactSound;

        if (impactSoundsDic.ContainsKey(damageType)) 
        {
            soundSet = impactSoundsDic[damageType]; 
            impactSound = ( damageInfo.blocked ) ? soundSet.blockSound : soundSet.impactSound;
        }

        // An empty sound name in a set silences that case.
        if (string.IsNullOrEmpty(impactSound)) { return; }


        bool isDeath = damageInfo.victim != null && damageInfo.victim.gameStatus == CharacterGameStatus.dead;
        sfx.PlaySoundEffect(impactSound, isDeath );
    }

    #endregion
    
}
