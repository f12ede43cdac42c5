/*
 * Each frame, allows flocking displacement on the character's NavigationEntity only while at least
 * one of the listed CharacterStates is active.
 */
using System.Collections.Generic;
using UnityEngine;

public class StateBasedFlocking : MonoBehaviour
{
    public List<CharacterState> allowFlockingDisplacementWhenActive = new List<CharacterState>();

    private NavigationEntity _navigationEntity;

    private NavigationEntity navigationEntity
    {
        get
        {
            // Finds the CharacterRoot in the parents, then the NavigationEntity below it, and
            // caches the result.
            return _navigationEntity = _navigationEntity ?? transform.GetComponentInParents<CharacterRoot>().GetComponentInChildren<NavigationEntity>();
        }
    }


    void Update()
    {
        // Resets first, so with an empty list or no active state the flag stays false; the first
        // active state sets it and ends the loop.
        navigationEntity.allowFlockingDisplacement = false;

        foreach (var state in allowFlockingDisplacementWhenActive)
        {
            if (state.isActive)
            {
                navigationEntity.allowFlockingDisplacement = true;
                break;
            }
        }
    }
}
