using UnityEngine;

/// <summary>
/// Let the combatant attack it's main target.
/// 
/// This is a sample until we have proper attacks (using anims and being more versatile.)
/// </summary>
public class AI_B_Melee_AttackTarget : AI_B_MoveToRange
{

	/////////////////////////
	// Private
	private CharacterEvents _characterEvents;
	[SerializeField] private AI_A_AttackMelee attackMelee;
	private Timer hitTimer;
	private bool wasHitting;
	private Timer waitTimer;
	private Combatant lastTarget;

	/// <summary>
	/// How long it takes to hit something, a value of 0 means instant hit.
	/// </summary>
	public float hitDuration = 1f;

	/// <summary>
	/// Wait time between hits
	/// </summary>
	public float hitInterval = 1f;


	/////////////////////////
	// Properties
	private CharacterEvents characterEvents
	{
		get
		{
			if (ReferenceEquals(_characterEvents, null))
				_characterEvents = combatant.GetComponentInChildren<CharacterEvents>();
			return _characterEvents;
		}
	}

	private bool isBusy { get { return attackMelee.isPlaying; } }

	private bool waiting { get { return !waitTimer.expired; } }


	/// <summary>
	/// An attack already playing keeps this behaviour valid even if the target dies or leaves
	/// range, so the swing is never cut short by validation.
	/// </summary>
	public override bool IsValid()
	{
		////////////////////////////////////
		// Already hitting?  Keep hitting until done.
		if (isBusy)
			return true;

		//////////////////////////////
		// NO TARGET?
		if ((targetInfo.mainTarget == null) || (targetInfo.mainTarget.gameStatus == CharacterGameStatus.dead))
			return false;

		//////////////////////////////
		// Must be in Range
		GetRangeState(targetInfo.mainTarget.position);

		// Too Far?
		if (rangeState != RangeState.InRange)
			return false;

		/////////////////////////////////////
		// Must be allowed to attack
		if (!meleeTargeting.AllowedToAttack(targetInfo.mainTarget))
			return false;

		/////////////////////////////////////
		// Valid
		return true;
	}

	/// <summary>
	/// Order matters: a playing attack returns first, then the interval wait, then the end of the
	/// previous hit is reported and a new wait starts.
	/// </summary>
	public override void Run()
	{

		if (lastTarget != null)
			focus.LookAt(lastTarget.navigationEntity);

		/////////////////////////////////
		// Playing an attack animation?
		if (isBusy)
		{
			wasHitting = true;
			return;
		}

		////////////////////////////////////////
		// Waiting between hits?
		if (waiting)
		{
			return;
		}

		//////////////////////////
		// Stop hitting
		if (wasHitting)
		{
			wasHitting = false;
			characterEvents.OnAttackEnded(targetInfo.mainTarget);
			// Starting the interval timer here makes waiting true, so the start block below is
			// skipped this frame and the next attack waits hitInterval seconds.
			Wait();
		}

		//////////////////////////
		// Start Hitting
		if (!isBusy && !waiting)
		{
			wasHitting = true;

			characterEvents.OnAttackStarted(targetInfo.mainTarget);
			attackMelee.StartAttack();
		}

	}

	private void OnDrawGizmosSelected()
	{
		if(targetInfo.mainTarget == null)
		{
			return;
		}

		Gizmos.color = Color.red;
		GizmosUtils.DrawCircleXZ(navigationEntity.position, rangeDefinition.minRange);
		Gizmos.DrawSphere(targetInfo.mainTarget.position, .2f);
	}

	/// <summary>
	/// The target is captured at activation so Run keeps facing it even if the main target changes.
	/// </summary>
	protected override void OnActivate()
	{
		base.OnActivate();
		lastTarget = targetInfo.mainTarget;
	}

	/// <summary>
	/// Stops any attack in progress and always reports an attack end, even if no hit was running.
	/// </summary>
	protected override void OnDeactivate()
	{
		wasHitting = false;

		attackMelee.StopAttack();

		characterEvents.OnAttackEnded(targetInfo.mainTarget);

		StopAllCoroutines();

		lastTarget = null;
	}

	private void Wait()
	{
		waitTimer = new Timer(hitInterval);
	}
}
