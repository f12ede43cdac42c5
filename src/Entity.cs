/// <summary>
/// What a combatant is: its faction (who it fights), its side and its kind.
/// </summary>
[System.Serializable]
public class Entity
{
	public enum Type
	{
		FRIENDLY,
		ENEMY
	}

	public enum SubType
	{
		NONE,
		ARTEMISIA
	}

	public int faction;
	public Type type;
	public SubType subType;
}
