using UnityEngine;

/// <summary>
/// This class is used for segments that have no combat in it. It waits until another NavigationEntity
/// registers a collision, and then triggers the Next outputslot.
/// </summary>
public class NavigationOnlySegment : AttackWaveSegment
{
	#region Public API

	/// <summary>
	/// Can be used to complete this segment by script.
	/// </summary>
	public void DoComplete ()
	{
		SendEvent("Next", true);
	}

	#endregion

	/// <summary>
	/// Only a friendly combatant under a NavigationEntity completes the segment; other colliders
	/// are ignored.
	/// </summary>
	private void OnTriggerEnter (Collider c)
	{
		NavigationEntity n = Hierarchy.GetComponentInParents<NavigationEntity>(c.transform);
		if (n == null)
		{
			return;
		}


		Combatant target = n.gameObject.GetComponentInChildren<Combatant>();
		if (target != null)
		{
			if (target.entity.type == Entity.Type.FRIENDLY)
			{
				DoComplete();
			}
		}
	}
}
