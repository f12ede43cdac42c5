/*
 * Moves a projectile straight ahead at a constant speed once Launch sets its direction. Each frame
 * it steps the transform by the fixed velocity. It then turns the transform to face its actual
 * world displacement since the previous frame, so movement added by other components bends the
 * heading too.
 */
using UnityEngine;

// Travel projectile forward.

public class Projectile : MonoBehaviour
{
    private Transform _trans;
    [SerializeField] private float _travelSpeed = 10.0f;

    private Vector3 velocity;
    private Vector3 previousPosition;
    
    private Transform trans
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

    public float travelSpeed
    {
        get
        {
            return _travelSpeed;
        }
    }
    
    /// <summary>
    /// Records the start position so the first heading update measures from the launch point.
    /// </summary>
    public void Launch(Vector3 direction)
    {
        previousPosition = trans.position;
        
        trans.forward = direction;
        // Reads forward back from the transform, which is unit length, so the speed equals
        // _travelSpeed.
        velocity = trans.forward * _travelSpeed;
    }

    private void Update()
    {
        trans.position += velocity * Time.deltaTime;
        Vector3 tempForward = trans.position - previousPosition;
        // Skips the rotation when the displacement cannot be normalized, such as in a frame with
        // no movement.
        if (tempForward.IsNormalizable())
        {
            trans.forward = trans.position - previousPosition;
        }
        previousPosition = trans.position;
    }
}
