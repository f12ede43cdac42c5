/*
 * Gives each spawned character a random helmet look: in Awake it picks one of the configured lists
 * and destroys every object in it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RandomHelmetConfiguration : MonoBehaviour
{
    [Serializable]
    internal class Configuration
    {
        public GameObject[] elementsToRemove;
    }

    [SerializeField] private List<Configuration> configurations;

    void Awake()
    {
        // Picked once per instance, so two copies of the same prefab can end up with different
        // parts removed.
        var choosenConfiguration = Collections.PickRandom(configurations);
        foreach (var element in choosenConfiguration.elementsToRemove)
        {
            Destroy(element);
        }
    }
}
