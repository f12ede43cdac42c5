/*
 * Stores a facing vector until the next SetFacing call; unlike the input controls, it is never
 * reset.
 */
using UnityEngine;

public class FacingControl : MonoBehaviour
{
	private Vector3 _facing = Vector3.zero;
	public Vector3 facing
	{
		get { return _facing; }
		private set
		{
			_facing = value;
		}
	}
	
	public void SetFacing(Vector3 rotation)
	{
		facing = rotation;
	}
}
