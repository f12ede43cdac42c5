/*
 * Forwards Unity's trigger enter and exit callbacks to public delegates, so other code can react
 * without its own component.
 */
using System;
using UnityEngine;

public class SubscribableTrigger : MonoBehaviour
{
	/// <summary>
	/// The empty default delegates let the callbacks run while nothing is subscribed.
	/// </summary>
	public Action<Collider> onTriggerEnter = delegate( Collider a ) { };
	public Action<Collider> onTriggerExit = delegate( Collider a ) { };

	private void OnTriggerEnter( Collider other )
	{
		this.onTriggerEnter( other );
	}

	private void OnTriggerExit( Collider other )
	{
		this.onTriggerExit( other );
	}
}
