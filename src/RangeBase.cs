/*
 * Registers an object with RangeSystem as an activator or a sleeper, based on a flag. It provides
 * the position and range that RangeSystem reads. Subclasses react to activators coming close by
 * overriding OnEnterRange and OnExitRange.
 */
using UnityEngine;

public class RangeBase : MonoBehaviour, IRangeEntity
{
    public float sleepRange;
    /// <summary>
    /// Picks the role: activators trigger range events, sleepers receive them.
    /// </summary>
    public bool activator;

    private Transform _cached;
    protected Transform cachedTransform
    {
        get
        {
            if(_cached == null)
            {
                _cached = transform;
            }

            return _cached;
        }
    }

    public Vector3 position
    {
        get
        {
            return cachedTransform.position;
        }
    }

    public float range
    {
        get
        {
            return sleepRange;
        }
    }

    /// <summary>
    /// Relies on RangeSystem.instance, which is set in RangeSystem's Awake.
    /// </summary>
    void Start()
    {
        if (activator) RangeSystem.instance.SubscribeActivator(this); else RangeSystem.instance.SubscribeSleeper(this);
    }

    void OnDestroy()
    {
        if (activator) RangeSystem.instance.UnsbscribeActivator(this); else RangeSystem.instance.UnsubscribeSleeper(this);
    }

    /// <summary>
    /// Empty by default; subclasses override these to wake or sleep when an activator crosses the
    /// range.
    /// </summary>
    public virtual void OnEnterRange(IRangeEntity other) {}

    public virtual void OnExitRange(IRangeEntity other) {}

    /// <summary>
    /// Draws the range as a circle of 25 lines, each 360/25 = 14.4 degrees apart, starting from the
    /// forward direction.
    /// </summary>
    void OnDrawGizmosSelected()
    {
        Gizmos.color = new Color(0, 0.2f, 0.8f, 0.5f);
        Vector3 arrow = this.cachedTransform.forward * this.range;

        int arrBarbCount = 25;
        for (int i = 1; i <= arrBarbCount; i++)
        {
            Vector3 barb;

            barb = Quaternion.Euler(0, 360.0f * i / arrBarbCount, 0) * this.cachedTransform.forward * this.range;
            Gizmos.DrawLine(position + arrow, position + barb);
            arrow = barb;
        }
    }
}
