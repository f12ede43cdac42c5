/// <summary>
/// What dealt a hit.
/// </summary>
public enum DamageType
{
	melee,
	shield
}
