using UnityEngine;

/// <summary>
/// Gathers spawned characters into a flock that keeps them apart.
/// </summary>
public class FlockCreator : MonoBehaviour
{
	public void AddToFlock(GameObject member)
	{
		throw new System.NotImplementedException();
	}
}
