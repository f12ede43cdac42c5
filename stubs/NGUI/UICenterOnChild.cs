// Stand-in for NGUI's UICenterOnChild: which child of a scrolled list is centred; a user's centring fires onFinishedEvent.
using System;
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
	public GameObject centeredObject;

	public event Action onFinishedEvent = delegate { };

	/// <summary>
	/// The user dragging the list until the target is centred, as the host asks.
	/// </summary>
	public void CenterOn(GameObject target)
	{
		centeredObject = target;
		onFinishedEvent();
	}
}
