/*
 * Chooses targets for the player from the enemies near its combatant. Every frame Update collects
 * opposing combatants within targetRange, keeps the last facing that was not zero, and picks
 * bestTarget as the closest enemy inside a cone around that facing. It then rebuilds the
 * TargetInfo list with every enemy in the assignment cone. The public FindClosestTarget and
 * FindStraightestTarget overloads reuse the enemy list from the last Update, so they depend on
 * Update having run.
 */
using System.Collections.Generic;
using UnityEngine;
using SLinq;

public class PlayerTargetFinding : MonoBehaviour
{
    private CombatantRegistration _combaReg;
    private CombatantRegistration combatantRegistration
    {
        get
        {
            return _combaReg = _combaReg ?? Hierarchy.GetComponentWithTag<CombatantRegistration>("CombatantRegistration");
        }
    }

    private TargetInfo _targetInfo;
    private TargetInfo targetInfo
    {
        get
        {
            return _targetInfo = _targetInfo ?? combatant.GetComponentInChildren<TargetInfo>();
        }
    }

    [SerializeField] private Combatant combatant;

    public Combatant bestTarget { get; private set; }
    /// <summary>
    /// Combatants are added here by FindClosestTarget; nothing in this class removes them.
    /// </summary>
    HashSet<Combatant> targets = new HashSet<Combatant>();
    HashSet<Combatant> attackTargets = new HashSet<Combatant>();
    List<Combatant> opposingForce;

    [SerializeField] private float targetRange = 8.0f;
    /// <summary>
    /// Cone thresholds as dot products with the facing: 0.2 accepts directions up to about 78
    /// degrees either side.
    /// </summary>
    [SerializeField] private float minDotForAutoTarget = 0.2f;
    [SerializeField] private float minDotForTargetAssignment = 0.2f;

    public FacingControl facingControl;
    private Vector3 targetFacing;

    void Start()
    {
        targetFacing = combatant.transform.forward;
    }

    void Update()
    {
        // Keeps the last facing that was not zero, so standing still does not lose the targeting
        // direction.
        if (facingControl.facing != Vector3.zero)
        {
            targetFacing = facingControl.facing;
        }

        // Compares squared distances, e.g. range 8 against 64, which avoids a square root per
        // enemy; this filter uses the full 3D offset.
        var sqrDist = targetRange * targetRange;
        opposingForce = combatantRegistration.GetOpposingForce(combatant.entity.faction)
            .Where(c => (c.position - combatant.position).sqrMagnitude < sqrDist)
            .ToList();

        bestTarget = FindClosestTarget(targetFacing, minDotForAutoTarget);

        AssignAttackTargets();
    }

    private void AssignAttackTargets()
    {
        // Clears the previous assignments first, so the targets hold exactly the current cone
        // contents.
        targetInfo.ReleaseAllTargets();
        // Selects enemies whose flattened direction dot with facing is above the threshold, i.e.
        // inside the forward cone.
        attackTargets = new HashSet<Combatant>(opposingForce
            .Where(c => Vector3.Dot((c.position - combatant.position).FlattenY().normalized, targetFacing) > minDotForTargetAssignment)
            .ToList());

        foreach (var c in attackTargets)
        {
            targetInfo.AddToTargets(c);
        }
    }

    public Combatant FindClosestTarget()
    {
        return FindClosestTarget(targetFacing, minDotForAutoTarget);
    }

    public Combatant FindClosestTarget(Vector3 direction)
    {
        return FindClosestTarget(direction, minDotForAutoTarget);
    }

    public Combatant FindClosestTarget(float minDot)
    {
        return FindClosestTarget(targetFacing, minDot);
    }

    /// <summary>
    /// Returns null before the first Update fills opposingForce. Starting closestDistance at
    /// targetRange excludes anything farther, and each closer hit shrinks it: enemies at flat
    /// distances 6 then 3 inside the cone leave the one at 3. Distances are flattened, unlike the
    /// 3D filter in Update.
    /// </summary>
    public Combatant FindClosestTarget(Vector3 direction, float minDot)
    {
        Combatant bestTarget = null;
        float closestDistance = targetRange;

        if (opposingForce == null)
        {
            return null;
        }

        foreach (Combatant c in opposingForce)
        {
            // Unity's implicit bool check also skips combatants that were destroyed but are still
            // listed.
            if (c)
            {
                var toTarget = (c.position - combatant.position).FlattenY();
                var dot = Vector3.Dot(direction, toTarget.normalized);
                if (dot > minDot)
                {
                    targets.Add(c);
                    if (toTarget.sqrMagnitude < closestDistance * closestDistance)
                    {
                        // Stores the real distance, which is squared again in the next comparison.
                        closestDistance = toTarget.magnitude;
                        bestTarget = c;
                    }
                }
            }
        }

        return bestTarget;
    }

    public Combatant FindStraightestTarget()
    {
        return FindStraightestTarget(targetRange, targetFacing, minDotForAutoTarget);
    }

    /// <summary>
    /// Picks the enemy most aligned with direction within maxDistance; raising minDot to each
    /// winner's dot means only a straighter enemy can replace it.
    /// </summary>
    public Combatant FindStraightestTarget(float maxDistance, Vector3 direction, float minDot)
    {
        float sqrMaxDistance = maxDistance * maxDistance;
        Combatant bestTarget = null;
        foreach (Combatant c in opposingForce)
        {
            var toTarget = (c.position - combatant.position).FlattenY();
            // Only flattened distance counts, so height differences are ignored.
            if (toTarget.sqrMagnitude < sqrMaxDistance)
            {
                var dot = Vector3.Dot(direction, toTarget.normalized);
                if (dot > minDot)
                {
                    bestTarget = c;
                    minDot = dot;
                }
            }
        }

        return bestTarget;
    }

    void OnDrawGizmos()
    {
        // The yellow arrow points at bestTarget; the white circle and arrow show the search range
        // and the facing it uses.
        if (bestTarget != null)
        {
            Gizmos.color = Color.yellow;
            GizmosUtils.DrawArrowXZ(combatant.position, (bestTarget.position - combatant.position).FlattenY().normalized, 1f, 1f);
        }

        Gizmos.color = Color.white;
        GizmosUtils.DrawCircleXZ(combatant.position, targetRange);
        GizmosUtils.DrawArrowXZ(combatant.position, targetFacing * targetRange, 0.3f, 0.5f);
    }
}
