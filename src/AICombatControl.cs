using UnityEngine;

/// <summary>
/// Orchestrates melee combat: who may attack, and the free waiting positions around the target.
/// </summary>
public class AICombatControl : MonoBehaviour
{
	public float waitForAttackRange;

	public bool AttackAllowedFor(NavigationEntity entity)
	{
		throw new System.NotImplementedException();
	}

	public AI_MeleeRangePosition RequestFreePosition(NavigationEntity entity)
	{
		throw new System.NotImplementedException();
	}

	public void GiveUpFreePosition(AI_MeleeRangePosition position, NavigationEntity entity)
	{
		throw new System.NotImplementedException();
	}

	public void RegisterAtRange(NavigationEntity entity)
	{
		throw new System.NotImplementedException();
	}

	public void UnregisterAtRange(NavigationEntity entity)
	{
		throw new System.NotImplementedException();
	}
}
