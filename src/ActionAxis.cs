/*
 * Provides a ground-plane reference frame taken from this object's transform. Forward and right
 * are the transform's own axes passed through FlattenY, up is always world up, and setting
 * forward, right or their opposites rotates the transform to match. MakeRelative expresses a local
 * vector in this frame, and gizmos draw the flattened forward as an arrow.
 */
using UnityEngine;

public class ActionAxis : MonoBehaviour
{
    /// <summary>
    /// Filled on first access by the trans getter so later reads skip the transform lookup.
    /// </summary>
    private Transform _trans;
    public Transform trans
    {
        get
        {
            if (_trans == null)
            {
                _trans = transform;
            }

            return _trans;
        }
    }

    public Vector3 forward
    {
        get { return trans.forward.FlattenY(); }
        set { trans.rotation = Quaternion.LookRotation(value.FlattenY()); }
    }
    public Vector3 backward { get { return -forward; } set { forward = -value; } }
    public Vector3 right
    {
        get { return trans.right.FlattenY(); }
        // Rotates so that the given vector becomes right: crossing it with the transform's up
        // gives the matching forward, e.g. right (1,0,0) with up (0,1,0) gives (0,0,1).
        set { trans.rotation = Quaternion.LookRotation(Vector3.Cross(value, trans.up).FlattenY()); }
    }
    public Vector3 left { get { return -right; } set { right = -value; } }
    public Vector3 up { get { return Vector3.up; } }
    public Vector3 down { get { return -up; } }

    void OnDrawGizmos()
    {
        DrawActionAxis(trans, Color.red);
    }

    /// <summary>
    /// Public variant that draws another transform's arrow in blue; OnDrawGizmos uses red for this
    /// object.
    /// </summary>
    public void DrawActionAxis(Transform transform)
    {
        DrawActionAxis(transform, Color.blue);
    }

    /// <summary>
    /// Draws the passed transform's flattened forward as an arrow from its position, in the given color.
    /// </summary>
    private void DrawActionAxis(Transform transform, Color color)
    {
        Gizmos.color = color;
        var size = 5.0f;

        var arrowSize = 1.0f;

        GizmosUtils.DrawArrowXZ(transform.position, transform.forward.FlattenY() * size, arrowSize);
    }

    public Vector3 MakeRelative(Vector3 v)
    {
        // Normalizes each axis because a flattened vector can be shorter than one; for example
        // (0,0,1) maps to the unit flattened forward.
        return right.normalized * v.x + up.normalized * v.y + forward.normalized * v.z;
    }
}
