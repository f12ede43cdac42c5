/*
 * Disables the assigned collider at start and enables it again after waitTime seconds through a
 * coroutine.
 */
using UnityEngine;
using System.Collections;

public class WaitAndActivateCollider : MonoBehaviour
{
	public float waitTime;

	public Collider col;

	void Start()
	{
		col.enabled = false;
		StartCoroutine( WaitAndActivate() );
	}

	IEnumerator WaitAndActivate()
	{
		yield return new WaitForSeconds( waitTime );
		col.enabled = true;
	}
}
