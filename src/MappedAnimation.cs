using UnityEngine;

/// <summary>
/// Plays animations by the names the AI uses, mapped onto the character's Animation.
/// </summary>
public class MappedAnimation : MonoBehaviour
{
	public void CrossFade(string animationName, float fadeLength)
	{
		throw new System.NotImplementedException();
	}
}
