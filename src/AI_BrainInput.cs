/*
 * Empty abstract MonoBehaviour that serves as the shared base type for AI input components.
 */
using UnityEngine;

public abstract class AI_BrainInput : MonoBehaviour
{
}
