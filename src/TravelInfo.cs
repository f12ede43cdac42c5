/*
 * Creates a standalone Travel Target object at this position on first access, and again if that
 * object has been destroyed, then returns its AI_TravelTarget.
 */
using UnityEngine;

public class TravelInfo : MonoBehaviour
{
	private AI_TravelTarget _travelTarget;

	public AI_TravelTarget travelTarget
	{
		get
		{
			if (_travelTarget == null)
			{
				var go = new GameObject("Travel Target");
				_travelTarget = go.AddComponent<AI_TravelTarget>();
				go.transform.position = transform.position;
			}
			return _travelTarget;
		}
	}
}
