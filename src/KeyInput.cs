/// <summary>
/// Logical mouse/key inputs that MouseManagement reports clicks and drags for.
/// </summary>
public enum KeyInput
{
	Select,
	Action
}
