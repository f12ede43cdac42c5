/// <summary>
/// Names the ranges an AI_BI_Ranges holds.
/// </summary>
public enum RangeDefinitionType
{
	Attack
}
