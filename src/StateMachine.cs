using UnityEngine;

/// <summary>
/// Each frame picks the first valid state of its ordered list, switches to it if it changed, and runs it.
/// </summary>
public class StateMachine : MonoBehaviour
{
	[SerializeField]
	private OrderExecution order = new OrderExecution();

	public IState currentState { get; private set; }

	private void Update()
	{
		IState next = null;
		foreach (CharacterState behaviour in order.behaviours)
		{
			IState state = (IState)behaviour;
			if (state.IsValid())
			{
				next = state;
				break;
			}
		}

		if (next != currentState)
		{
			if (currentState != null)
			{
				currentState.Deactivate();
			}
			currentState = next;
			if (currentState != null)
			{
				currentState.Activate();
			}
		}

		if (currentState != null)
		{
			currentState.Run();
		}
	}
}
