using UnityEngine;

public class TakeEnemyScreenshot : MonoBehaviour
{
	#region Variables
	[SerializeField]
	private Entity.SubType interestingType = Entity.SubType.ARTEMISIA;
	
	[SerializeField]
	private float initialChance = 0.1f;

	[SerializeField]
	private float repeatChance = 0.05f;

	private bool pictureWasTaken;

	private InterfaceScreen _levelFlowSegment;
	#endregion

	#region Properties

	private InterfaceScreen levelFlowSegment {
		get {
			if(_levelFlowSegment == null) {
				_levelFlowSegment = GetComponent<InterfaceScreen>();
			}
			return _levelFlowSegment;
		}
	}

	#endregion

	#region MonoBehaviour
	void OnEnable ()
	{
		levelFlowSegment.onActivated += OnSegmentActivated;
		levelFlowSegment.onDeactivated += OnSegmentDeactivated;
		if (levelFlowSegment.isActive)
		{
			GameEvents.Subscribe<DamageEvent>(OnDamageEvent);
		}
	}
	
	void OnDisable ()
	{
		levelFlowSegment.onActivated -= OnSegmentActivated;
		levelFlowSegment.onDeactivated -= OnSegmentDeactivated;
		GameEvents.Unsubscribe<DamageEvent>(OnDamageEvent);
	}
	#endregion
	
	#region Private

	/// <summary>
	/// The first screenshot uses initialChance, e.g. 10%, and each later one repeatChance, e.g. 5%.
	/// </summary>
	private bool Dice { get { return Random.value < (pictureWasTaken ? repeatChance : initialChance); } }

	/// <summary>
	/// Damage is listened to only while the segment is active (and this component enabled).
	/// </summary>
	private void OnSegmentActivated (InterfaceScreen segment)
	{
		GameEvents.Subscribe<DamageEvent>(OnDamageEvent);
	}
	
	private void OnSegmentDeactivated (InterfaceScreen segment)
	{
		GameEvents.Unsubscribe<DamageEvent>(OnDamageEvent);
	}
	
	/// <summary>
	/// Rolls for a screenshot whenever the interesting subtype hits a friendly or is hit by one.
	/// </summary>
	private void OnDamageEvent(DamageEvent damageEvent)
	{
		Combatant damager = damageEvent.damageInfo.damager;
		Combatant victim = damageEvent.damageInfo.victim;
		// Events missing either combatant or entity are skipped, so the checks below cannot hit
		// null.
		if (damager == null || 
		    victim == null || 
		    damager.entity == null || 
			victim.entity == null)
		{
			return;
		}

		// Simply handle two cases. First, the case where a friendly was the victim of the interesting type,
		// since that is more often the case, less code execution.
		if (victim.entity.type == Entity.Type.FRIENDLY)
		{
			if (damager.entity.subType == interestingType)
			{
				TakeShotAtShot();
			}
		}
		// Second, the case where the interesting type was the victim of a friendly.
		else
		{
			if (victim.entity.subType == interestingType && damager.entity.type == Entity.Type.FRIENDLY)
			{
				TakeShotAtShot();
			}
		}
	}

	private void TakeShotAtShot ()
	{
		if (Dice) 
		{
			GameEvents.Invoke<ScreenshotRequestEvent>(new ScreenshotRequestEvent(ScreenshotRequestEvent.Type.BOSS));
			pictureWasTaken = true;
		}
	}
	#endregion
}
