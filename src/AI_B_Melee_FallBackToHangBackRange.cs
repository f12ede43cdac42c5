using UnityEngine;

/// <summary>
/// Causes the AI to fall back a little until it reaches the hang back range.
/// </summary>
/// 
public class AI_B_Melee_FallBackToHangBackRange : AI_Behaviour, IState
{
	/// <summary>
	/// Interface to test for melee and hangback ranges
	/// </summary>
	public AI_I_TestMeleeRange ranger;

	public AI_I_MeleeTargeting meleeTargeting;

	/// <summary>
	/// Where we need to fallback to.  
	/// </summary>
	private Vector3 fallbackPosition = Vector3.zero;

	/// <summary>
	/// True when the flattened distance is below minSweetRange; exactly at the boundary counts as
	/// not too close.
	/// </summary>
	bool TooCloseToTarget(Vector3 targetPosition)
	{
		Vector3 current = Math.FlattenY(trans.position);
		Vector3 target = Math.FlattenY(targetPosition);

		float distanceSqr = Vector3.SqrMagnitude(current - target);
		float minSqr = (ranger.meleeRange.minSweetRange * ranger.meleeRange.minSweetRange);

		if (distanceSqr < minSqr) return true;

		return false;
	}


	/// <summary>
	/// Applies when the target is closer than minSweetRange.
	/// </summary>
	public bool IsValid()
	{
		/////////////////////////////////
		// Need to combatTargeting interface to tell us if we're allowed to attack (another AI might be attacking)
		if (meleeTargeting == null)
		{
			return false;
		}

		if (targetInfo.mainTarget == null)
			return false;

		// Are we too close to our target?
		if (!TooCloseToTarget(targetInfo.mainTarget.position))
			return false;

		return true;
	}

	private void Start()
	{
		fallbackPosition = trans.position;
	}

	/// <summary>
	/// The destination is measured from the target, not from us: it lies maximumRange beyond the
	/// target on our side. With maximumRange 4, we end up 4 units from the target along the line
	/// away from it.
	/// </summary>
	public void Run()
	{
		// Calculate move direction using center of target
		Vector3 moveDir = Math.FlattenY(targetInfo.mainTarget.position - navigationEntity.position).normalized;

		// Opposite direction
		Vector3 backvec = moveDir * ranger.meleeRange.maximumRange * -1f;

		// Calculate our destination position in terms of the target's position
		fallbackPosition = targetInfo.mainTarget.position + backvec;

		travel.MoveTo(fallbackPosition);

		focus.LookAt(targetInfo.mainTarget.navigationEntity);
	}

	public override void DrawGizmos()
	{
		if (targetInfo.mainTarget != null)
		{

			////////////////////////////
			// Target line
			Color color = Color.cyan;
			color.a = .3f;
			Gizmos.color = color;
			Gizmos.DrawLine(navigationEntity.position, targetInfo.mainTarget.position);

			//////////////////////////
			// Minimum Range, center of targe
			Gizmos.color = Color.red;
			GizmosUtils.DrawCircleXZ(targetInfo.mainTarget.position, ranger.meleeRange.minimumRange);

			///////////////////////////////
			// Sweet Range, center of targe
			Gizmos.color = Color.green;
			GizmosUtils.DrawRingXZ(targetInfo.mainTarget.position, ranger.meleeRange.minSweetRange, ranger.meleeRange.maxSweetRange);

			//////////////////////////
			// MAx Range, center of targe
			Gizmos.color = Color.cyan;
			GizmosUtils.DrawCircleXZ(targetInfo.mainTarget.position, ranger.meleeRange.maximumRange);
		}
	}


}
