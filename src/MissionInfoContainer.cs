/*
 * Holds a MissionInfo reference on a game object for other components to read or set.
 */
using UnityEngine;

public class MissionInfoContainer : MonoBehaviour
{
	public MissionInfo missionInfo { get; set; }
}
