/// <summary>
/// The direction of the swing that dealt a hit, as the attack animations name it.
/// </summary>
public enum HitDirection
{
	none,
	up,
	down,
	left,
	right,
	upleft,
	upright,
	downleft,
	downright,
	frontal
}
