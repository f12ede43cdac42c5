/// <summary>
/// Easing curves from start to end over value 0..1.
/// </summary>
public static class Easing
{
	public static float EaseInOutQuad(float start, float end, float value)
	{
		value *= 2f;
		float change = end - start;
		if(value < 1f)
			return change * 0.5f * value * value + start;
		value -= 1f;
		return -change * 0.5f * (value * (value - 2f) - 1f) + start;
	}
}
