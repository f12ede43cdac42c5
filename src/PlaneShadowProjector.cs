using UnityEngine;

/// <summary>
/// A character's flat shadow on the ground plane.
/// </summary>
public class PlaneShadowProjector : MonoBehaviour
{
}
