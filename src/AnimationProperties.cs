using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A character's Animation with its entries (speed, layer, clip events, mixing transforms), applied
/// at the start.
/// </summary>
public class AnimationProperties : MonoBehaviour
{
	[SerializeField]
	private List<AnimationEntry> entries = new List<AnimationEntry>();

	private Animation _anim;
	public Animation anim
	{
		get
		{
			if(_anim == null)
			{
				_anim = GetComponent<Animation>();
			}
			return _anim;
		}
	}

	private Transform[] _affectedTransforms;
	/// <summary>
	/// Every transform the animation moves: this one and all below it.
	/// </summary>
	public Transform[] affectedTransforms
	{
		get
		{
			if(_affectedTransforms == null)
			{
				_affectedTransforms = GetComponentsInChildren<Transform>();
			}
			return _affectedTransforms;
		}
	}

	private void Start()
	{
		foreach(AnimationEntry entry in entries)
		{
			entry.Apply();
		}
	}
}
