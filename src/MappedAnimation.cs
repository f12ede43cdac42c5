using UnityEngine;

/// <summary>
/// Plays animations by the names the AI uses on the character's Animation.
/// </summary>
public class MappedAnimation : MonoBehaviour
{
	private Animation _mappedAnimation;
	private Animation mappedAnimation
	{
		get { return _mappedAnimation = _mappedAnimation ?? GetComponentInChildren<Animation>(); }
	}

	public void CrossFade(string animationName, float fadeLength)
	{
		mappedAnimation.CrossFade(animationName, fadeLength);
	}
}
