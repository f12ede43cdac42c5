using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Gathers spawned characters into a flock that keeps them apart.
/// </summary>
public class FlockCreator : MonoBehaviour
{
	[SerializeField]
	private float separation = 1.5f;

	[SerializeField]
	private float strength = 3f;

	private List<NavigationEntity> members = new List<NavigationEntity>();

	public void AddToFlock(GameObject member)
	{
		NavigationEntity entity = member.GetComponentInChildren<NavigationEntity>();
		entity.flock = this;
		members.Add(entity);
	}

	/// <summary>
	/// The velocity pushing the entity away from the active members nearer than separation, the
	/// stronger the nearer they are.
	/// </summary>
	public Vector3 GetSeparation(NavigationEntity entity)
	{
		Vector3 push = Vector3.zero;
		foreach (NavigationEntity other in members)
		{
			if (other == null || other == entity || !other.isActive)
			{
				continue;
			}
			Vector3 away = Math.FlattenY(entity.position - other.position);
			if (away.sqrMagnitude < separation * separation && away.IsNormalizable())
			{
				push += away.normalized * (separation - away.magnitude) * strength;
			}
		}
		return push;
	}
}
