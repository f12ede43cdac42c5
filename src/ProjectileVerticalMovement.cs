/*
 * Adds an arc to a projectile. Launch chooses an upward speed from the distance to the target and
 * the Projectile's travel speed. A coroutine then moves the transform each frame by that constant
 * upward speed plus a downward velocity that gravity builds up. It runs until the component is
 * removed.
 */
using UnityEngine;
using System.Collections;

public class ProjectileVerticalMovement : MonoBehaviour
{
    
    private Transform _trans;
    private Projectile _proj;

    protected Vector3 verticalVelocity;
    private Vector3 verticalSpeed;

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

    private Projectile proj
    {
        get
        {
            if (_proj == null)
            {
                _proj = GetComponentInChildren<Projectile>();
            }

            return _proj;
        }
    }
    
    /// <summary>
    /// Flight time is the straight-line distance over travelSpeed, and the upward speed is -g·t/2,
    /// which brings the projectile back to launch height at that time. Example: distance 20, speed
    /// 10, so t = 2; with g = -9.81 the upward speed is 9.81.
    /// </summary>
    public void Launch(Vector3 targetPosition)
    {
        // Calculate vertical speed.
        Vector3 toTargetVec = targetPosition - trans.position;
        float xzDistance = toTargetVec.magnitude;
        float timeToImpactTargetWithoutGravity = xzDistance / proj.travelSpeed;
        float verticalOffset = Physics.gravity.y * timeToImpactTargetWithoutGravity / 2;
        verticalSpeed = Vector3.up * -verticalOffset;

        StartCoroutine("Move");
    }

    /// <summary>
    /// The loop never ends on its own; destroying this component stops the motion.
    /// </summary>
    IEnumerator Move()
    {
        while (true)
        {
            trans.position += verticalSpeed * Time.deltaTime;
            CalculateGravity();
            trans.position += verticalVelocity * Time.deltaTime;

            yield return null;
        }
    }

    Vector3 CalculateGravity()
    {
        // Adds gravity to the vertical velocity before Move applies it, so the downward pull grows
        // each frame.
        verticalVelocity += Physics.gravity * Time.deltaTime;
        Vector3 distanceToMoveFromVertSpeed = verticalVelocity * Time.deltaTime;
        return distanceToMoveFromVertSpeed;
    }
}
