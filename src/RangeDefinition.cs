/*
 * Serializable set of minimum, sweet and maximum distances for one range type.
 */
using System;

[Serializable]
public class RangeDefinition
{
	public RangeDefinitionType rangeType;
	public float minRange;
	public float sweetRange;
	public float maxRange;
}
