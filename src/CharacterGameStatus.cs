/// <summary>
/// Whether a character takes part in the game or is dead.
/// </summary>
public enum CharacterGameStatus
{
	active,
	dead
}
