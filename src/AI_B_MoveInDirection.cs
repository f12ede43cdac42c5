/*
 * Drives a character straight toward a target transform through a move action, and stays valid
 * until the target is within minRange on the flattened XZ plane.
 */
using UnityEngine;

public class AI_B_MoveInDirection : AI_Behaviour, IState {
    [SerializeField] private A_MoveInDirection moveAction;
    public Transform target;

    private CharacterRoot _root;
    [SerializeField] private float minRange = 1f;

    private CharacterRoot root {
        get
        {
            if (ReferenceEquals(_root, null))
            {
                _root = transform.GetComponentInParents<CharacterRoot>();
            }
            return _root;
        }
    }

    /// <summary>
    /// Height is dropped and squared lengths are compared, so with minRange 1 an offset of (0.6, 5,
    /// 0.6) gives 0.72 &lt; 1, which is close enough.
    /// </summary>
    private bool CloseEnough(Vector3 targetPosition) {
        return (Math.FlattenY(targetPosition - root.trans.position)).sqrMagnitude < (minRange*minRange);
    }

    public bool IsValid() {
        if (target == null) return false;

        return !CloseEnough(target.position);
    }

    public void Run() {
        // Unlike CloseEnough, this direction keeps its vertical part.
        Vector3 direction = (target.position - root.trans.position).normalized;

        moveAction.Move(direction);
    }
}
