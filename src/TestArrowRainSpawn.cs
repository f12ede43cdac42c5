/*
 * Sends an ArrowRainRequest for the assigned launcher through GameEvents once every interval
 * seconds.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class TestArrowRainSpawn : MonoBehaviour
{
	[SerializeField]
	private ArrowLauncher launcher;

	[SerializeField]
	private float interval = 6f;

	void Start()
	{
		StartCoroutine( "StartSpawn" );
	}

	IEnumerator StartSpawn()
	{
		while( true )
		{
			var t = new Timer( interval );
			// Yields each frame while the timer evaluates true, then sends the request and starts
			// a fresh timer.
			while( t )
			{
				yield return null;
			}

			GameEvents.Invoke< ArrowRainRequest >( new ArrowRainRequest( launcher ) );
		}
	}
}
