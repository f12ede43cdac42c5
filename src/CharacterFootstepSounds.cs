/*
 * Plays a footstep sound when TriggerFootStep is called while the character is on tagged ground
 * and moving. The sound is chosen by the surface tag the grounded checker reports. Start builds a
 * tag-to-sound lookup from footstepSoundSets and creates a velocity tracker. The first set doubles
 * as the fallback for surfaces with no entry.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable()]
public class CharacterFootstepSoundSet
{
    public string surfaceTag = "Terrain";
    public string footstepSound = string.Empty;
}

public class CharacterFootstepSounds : MonoBehaviour
{
    [SerializeField] private SurfaceTagChecker groundedChecker;
    [SerializeField] private float movementThreshold = 0.1f;

    public List<CharacterFootstepSoundSet> footstepSoundSets = new List<CharacterFootstepSoundSet>();


    // PRIVATE FIELDS

    #region Caches

    private VelocityTracker velocityTracker;
    
    private CharacterSoundEffects sfx;
    
    #endregion

    private Dictionary<string,string> footstepSoundsDic = new Dictionary<string,string>();
    

    // PROPERTIES

    #region Useful Properties

    protected string surfaceTag {
        get {
            return groundedChecker.surfaceTag;    
        }
    }
    
    #endregion
    
    
    // LIFECYCLE
    

    void Start()
    {
        sfx = GetComponent<CharacterSoundEffects>();
        foreach (CharacterFootstepSoundSet fss in footstepSoundSets)
        {
            // Dictionary.Add throws on a repeated key, so each surfaceTag may appear only once in
            // footstepSoundSets.
            footstepSoundsDic.Add(fss.surfaceTag,fss.footstepSound);
        }
        velocityTracker = new VelocityTracker(transform, true);
    }
    

    // PUBLIC METHODS

    #region Event Handlers

    public void TriggerFootStep()
    {
        if (surfaceTag == string.Empty) { return; } // Do nothing if we aren't on any ground
        
        Vector3 velocity = velocityTracker.velocity;
        // The threshold is compared against squared speed, so 0.1 lets steps through from a speed
        // of about 0.32 upward.
        if (velocity.sqrMagnitude < movementThreshold) { return; } // Do nothing if we are barely moving
        
        

        // Indexing the first set means footstepSoundSets needs at least one entry, even when the
        // surface is found in the lookup.
        string footstepSound = footstepSoundSets[0].footstepSound; // Get the default footstep sound

        if (footstepSoundsDic.ContainsKey(surfaceTag)) 
        {
            footstepSound = footstepSoundsDic[surfaceTag]; // Get the specific sound for that surface
        }
        

        sfx.PlaySoundEffect(footstepSound);
    }

    #endregion
    
}
