/// <summary>
/// A state a StateMachine can pick: valid states are candidates, the chosen one runs every frame.
/// </summary>
public interface IState
{
	bool IsValid();
	void Run();
	void Activate();
	void Deactivate();
	bool isActive { get; }
}
