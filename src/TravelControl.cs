/*
 * Holds a travel direction for one frame: SetTravelDirection restarts a coroutine that sets it to
 * zero when the coroutine resumes in the next frame, so a caller must set it every frame to keep
 * moving.
 */
using System.Collections;
using UnityEngine;

public class TravelControl : MonoBehaviour
{
	private Vector3 _travelDirection = Vector3.zero;
	public Vector3 travelDirection
	{
		get { return _travelDirection; }
		private set { _travelDirection = value; }
	}
	
	public void SetTravelDirection(Vector3 direction)
	{
		travelDirection = direction;
		StopCoroutine("WaitAndReset");
		StartCoroutine("WaitAndReset");
	}
	
	private IEnumerator WaitAndReset()
	{
		yield return null;
		travelDirection = Vector3.zero;
	}
}
