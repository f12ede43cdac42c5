/*
 * Hands out audioAssets in random order without repeats. freeList is refilled from all assets only
 * when it is empty, so with three assets each one plays once per three picks.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable()]
public class CharacterSoundSet
{
    public List<AudioAsset> audioAssets = new List<AudioAsset>();
    
    private List<AudioAsset> playedList = new List<AudioAsset>();
    private List<AudioAsset> freeList = new List<AudioAsset>();

    public AudioAsset PickRandom()
    {
        ManageLists();
        
        AudioAsset clip = freeList.PickRandomAndRemove();
        playedList.Add(clip);
        
        return clip;
    }
    
    private void ManageLists()
    {
        if (freeList.Count == 0)
        {
            freeList.AddRange(audioAssets);
            playedList.Clear();
        }
        
        
    }
    
}
