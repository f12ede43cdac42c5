/*
 * Applies the serialized frame-rate target once at start; the default of -1 keeps the platform's
 * default rate.
 */
using UnityEngine;

public class SetTargetFPS : MonoBehaviour
{
    [SerializeField]
    private int androidTargetFPS = -1;

    protected void Start()
    {
        Application.targetFrameRate = androidTargetFPS;
    }
}
