using UnityEngine;

/// <summary>
/// Holds or lowers the shield from the defence input; while it is up, BlockModifier blocks hits.
/// </summary>
public class A_Block : AnimatedAction
{
	[SerializeField]
	private string blockAnimation = "block";

	public bool isBlocking { get; private set; }

	public void Act(DefenceInput input)
	{
		bool block = input == DefenceInput.Block;
		if (block && !isBlocking)
		{
			animator.CrossFade(blockAnimation, 0.1f);
		}
		else if (!block && isBlocking)
		{
			animator.Blend(blockAnimation, 0f, 0.1f);
		}
		isBlocking = block;
	}
}
