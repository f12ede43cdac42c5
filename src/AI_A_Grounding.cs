/// <summary>
/// Keeps an AI character on the ground.
/// </summary>
public class AI_A_Grounding : AnimatedAction
{
}
