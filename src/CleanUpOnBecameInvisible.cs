/*
 * Destroys the character through its cleaner once its renderer stops being visible to any camera.
 */
using UnityEngine;

public class CleanUpOnBecameInvisible : MonoBehaviour
{
    public CleanUpAfterDeath cleaner;

    void OnBecameInvisible()
    {
        cleaner.CleanUp();
    }
}
