using System;
using UnityEngine;
using Spaghetti;

/// <summary>
/// A state of the game's flow. SendEvent leaves it for the screen that its panel's output slot of
/// that name links to.
/// </summary>
public class InterfaceScreen : MonoBehaviour
{
	public event Action<InterfaceScreen> onActivated;
	public event Action<InterfaceScreen> onDeactivated;

	[SerializeField]
	private Panel _panel = new Panel();
	public Panel panel
	{
		get { return _panel; }
	}

	public bool isActive { get; private set; }

	/// <summary>
	/// The flow enters the screen: the runner for its entry screen, SendEvent for the others.
	/// </summary>
	internal void Enter()
	{
		isActive = true;
		Activate();
	}

	protected virtual void Activate()
	{
		if(onActivated != null)
			onActivated(this);
	}

	protected virtual void Deactivate()
	{
		if(onDeactivated != null)
			onDeactivated(this);
	}

	/// <summary>
	/// With onlyWhileActive the event is dropped when the flow is not in this screen, e.g. a
	/// segment's coroutine or trigger that finishes after the flow has moved on.
	/// </summary>
	public void SendEvent(string eventName, bool onlyWhileActive = false)
	{
		if(onlyWhileActive && !isActive)
			return;
		foreach(Slot slot in panel.GetOutputSlots())
		{
			if(string.Equals(slot.GetDataString(), eventName, StringComparison.InvariantCultureIgnoreCase))
			{
				isActive = false;
				Deactivate();
				slot.target.Enter();
				return;
			}
		}
		Debug.LogError("No output slot " + eventName + " on " + name, this);
	}
}
