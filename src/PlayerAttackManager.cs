/*
 * Picks which attack in a list to use, so repeated attacks chain through it. OnAttackFinished runs
 * the tail action and opens a 0.6 second chain window. The next OnAttackStarted advances to the
 * following entry if that window still tests true, and otherwise resets to the first. GetAttack
 * and GetAttackTail then read the names of the selected entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerAttackManager : MonoBehaviour
{
    public A_Attack_Managed attackAction;
    public A_Attack_Managed_Tail attackTail;

    [System.Serializable]
    public class AttackDescription
    {
        public string attackProper;
        public string attackTail;
        public Vector3 attackDirection;
    }

    public List<AttackDescription> attacks = new List<AttackDescription>();

    /// <summary>
    /// Indexes the list directly, so reading it with an empty attacks list throws.
    /// </summary>
    public AttackDescription currentAttack { get { return attacks[attackIndex]; } }

    private Timer chainWindow;
    private int attackIndex;

    public void OnAttackStarted()
    {
        CheckForChain();
    }

    /// <summary>
    /// Wraps around at the end of the list, e.g. with 3 attacks the index goes from 2 to 3 % 3 = 0.
    /// </summary>
    private void CheckForChain()
    {
        if (chainWindow)
        {
            attackIndex++;
            attackIndex %= attacks.Count;
        }
        else
        {
            attackIndex = 0;
        }
    }

    public void OnAttackFinished()
    {
        attackTail.Act();
        // Starts a new window each time an attack finishes, so only an attack started soon
        // afterwards continues the chain.
        chainWindow = new Timer(0.6f);
    }

    void OnDrawGizmos()
    {
        if (attacks.Count == 0) { return; }
        var attack = attacks[0];
        // AttackDescription is a class, so this normalizes the stored direction in the list itself
        // and not a copy.
        attack.attackDirection.Normalize();
        var worldAttackInput = transform.TransformDirection(attack.attackDirection);

        GizmosUtils.DrawArrowXZ(transform.position, worldAttackInput.normalized);
    }

    public string GetAttack()
    {
        return currentAttack.attackProper;
    }

    public string GetAttackTail()
    {
        return currentAttack.attackTail;
    }
}
