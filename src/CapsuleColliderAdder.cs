/*
 * Adds a CapsuleCollider to this game object when ColliderAdder asks CreateCollider for one,
 * copying the inspector's center, radius, height and axis onto it.
 */
using UnityEngine;

public sealed class CapsuleColliderAdder : ColliderAdder
{
    public enum Direction
    {
        X_Axis = 0,
        Y_Axis = 1,
        Z_Axis = 2
    }

    public Vector3 center = Vector3.zero;
    public float radius = 1f;
    public float height;
    public Direction direction;

    protected override Collider CreateCollider()
    {
        CapsuleCollider collider = gameObject.AddComponent<CapsuleCollider>();

        collider.center = center;
        collider.radius = radius;
        collider.height = height;
        // The enum values 0, 1 and 2 match the collider's integer axis, so the cast maps X_Axis to
        // 0.
        collider.direction = ( int )direction;

        return collider;
    }
}
