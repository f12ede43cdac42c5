using UnityEngine;

/// <summary>
/// Adds a trigger collider made by the subclass, and removes it again; a new collider meets
/// whatever it overlaps anew.
/// </summary>
public abstract class ColliderAdder : MonoBehaviour
{
	public Collider currentCollider { get; private set; }

	protected abstract Collider CreateCollider();

	public void AddCollider()
	{
		if(currentCollider == null)
		{
			currentCollider = CreateCollider();
			currentCollider.isTrigger = true;
		}
	}

	public void RemoveCollider()
	{
		if(currentCollider != null)
		{
			Destroy(currentCollider);
			currentCollider = null;
		}
	}
}
