/*
 * Detects hits along the path an object moves each frame. It linecasts from last frame's position
 * to the current one against a layer mask and passes any hit to the onHit delegate, so fast
 * objects cannot pass through colliders between frames.
 */
using UnityEngine;

public class ProjectileLineHitTest : MonoBehaviour {

    /// <summary>
    /// The empty default delegate lets subscribers add or remove handlers freely and keeps
    /// invocation safe with none.
    /// </summary>
    public System.Action<RaycastHit> onHit = delegate(RaycastHit a) { };
    [SerializeField] private LayerMask linecastMask;
    private Vector3 prevPosition;
    private Transform _trans;
    public Transform trans {
        get {
            if(_trans == null) {
                _trans = transform;
            }
            return _trans;
        }
    }

    void Awake()
    {
        // Seeds the previous position so the first test starts at the spawn point.
        prevPosition = trans.position;
    }

    void LateUpdate()
    {
        RaycastHit hit;
        if(Physics.Linecast(prevPosition, trans.position, out hit, linecastMask.value))
        {
            OnHit(hit);
        }
        // Updated after every test, so tests keep running after a hit; listeners must unsubscribe
        // to stop hearing them.
        prevPosition = trans.position;
    }

    void OnHit(RaycastHit hit)
    {
        onHit(hit);
    }
}
