/*
 * Block-hit state that records blocked hits from the character's damage events and stays valid
 * while a hit is pending or the hit action is busy. On activation, or on a blocked hit while
 * already active, it plays the hit action and, given a damager and pushback, a slide away from the
 * damager. Run keeps the block action fed with the defence input.
 */
using SpaghettiMachine;
using UnityEngine;

public class BM_TakeHit_Block : CharacterState, IState
{
	[SerializeField]
	private CharacterEvents characterEvents;
	
	[SerializeField]
	private A_TakeHit_Block getHitAction;
	
	[SerializeField]
	private A_Block blockAction;
	
	[SerializeField]
	private A_Slide slideAction;
	
	[SerializeField]
	private DefenceControl defenceControl;
	
	[SerializeField]
	private float slideDuration = 0.1f;
	
	private DamageInfo lastDamageInfo;
	
	private bool isHit = false;
	
	private void Start()
	{
		characterEvents.damageEvent += DoDamage;
	}

	public void DoDamage(DamageInfo damageInfo)
	{
		if (damageInfo.damageResult != DamageResult.Blocked)
		{
			return;
		}
		
		isHit = true;
		lastDamageInfo = damageInfo.Copy();
		
		// OnActivate does not run again for an already active state, so the new hit is played
		// here.
		if (isActive)
		{
			PlayHurt();
		}
	}
	
	public bool IsValid()
	{
		return getHitAction.isBusy || isHit;
	}

	protected override void OnActivate()
	{
		base.OnActivate();
		PlayHurt();
	}
	
	public void Run()
	{	
		blockAction.Act(defenceControl.input);
		// Cleared once the hit action finishes, which lets IsValid return false.
		isHit = getHitAction.isBusy;
	}
	
	private void PlayHurt()
	{
		getHitAction.Act(lastDamageInfo);
		
		// Slide
		Vector3 slideDirection = -character.trans.forward;
		if (lastDamageInfo.damager != null && lastDamageInfo.pushbackDistance > 0f)
		{
			// Points from the damager to this character, so the pushback drives the character
			// away.
			slideDirection = (character.trans.position - lastDamageInfo.damager.position).normalized;
			slideAction.Act(slideDirection, lastDamageInfo.pushbackDistance, slideDuration);
		}
	}

	void IState.Activate()
	{
		Activate();
	}

	void IState.Deactivate()
	{
		Deactivate();
	}

	bool IState.isActive
	{
		get
		{
			return isActive;
		}
	}
}
