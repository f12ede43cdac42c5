/*
 * Keeps this object at the offset from the main camera recorded in Awake, so it follows the
 * camera's movement but not its rotation. The transform properties cache their lookups on first
 * use.
 */
using UnityEngine;

public class SkyDomeToCamera : MonoBehaviour
{
	private Vector3 offset;
	private Transform _trans;
	private Transform _camTrans;

	private Transform trans
	{
		get
		{
			if( _trans == null )
			{
				_trans = transform;
			}

			return _trans;
		}
	}

	private Transform camTrans
	{
		get
		{
			if( _camTrans == null )
			{
				_camTrans = Camera.main.transform;
			}

			return _camTrans;
		}
	}

	private void Awake()
	{
		offset = camTrans.position - trans.position;
	}

	private void LateUpdate()
	{
		trans.position = camTrans.position - offset;
	}
}
