/*
 * Each LateUpdate sets trans to the identity world rotation, cancelling any rotation applied
 * earlier that frame.
 */
using UnityEngine;

public class SetRotationToDefault : MonoBehaviour
{	
	public Transform trans;
	public Transform upReferenceTrans;
	
	void LateUpdate ()
	{
		trans.rotation = Quaternion.LookRotation( Vector3.forward, Vector3.up );
	}
}
