/*
 * Marks a character's root object and caches its Transform for repeated access.
 */
using UnityEngine;

public class CharacterRoot : MonoBehaviour
{
	private Transform _trans;
	public Transform trans
	{
		get
		{
			if (_trans == null)
			{
				_trans = transform;
			}
			return _trans;
		}
	}
}
