/*
 * Keeps this object one unit above the spawned player each frame and draws a yellow circle with
 * the sibling ArrowAimZone's radius; while no player instance exists, it stays where it is.
 */
using UnityEngine;

public class ArrowAimZoneFollowPlayer : MonoBehaviour
{
	private PlayerSpawner _playerSpawner;
	
	private PlayerSpawner playerSpawner
	{
		get
		{
			// Looked up through Hierarchy.GetComponentWithTag with the PlayerSpawner tag on every
			// access.
			return Hierarchy.GetComponentWithTag<PlayerSpawner>("PlayerSpawner");
		}
	}
	
	private Transform _trans;
	
	private Transform trans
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
	
	private ArrowAimZone _aimZone;
	
	private ArrowAimZone aimZone
	{
		get
		{
			// Cached after the first successful GetComponent; it supplies the radius for the
			// gizmo.
			return _aimZone = _aimZone ?? GetComponent<ArrowAimZone>();
		}
	}

	private void Update()
	{
		if (playerSpawner.playerInstance == null) { return; }
		
		trans.position = playerSpawner.playerInstance.position + Vector3.up*1f;
	}
	
// Gizmos
	
	private void OnDrawGizmosSelected()
	{
		DrawGizmos(1f);
	}
	
	private void OnDrawGizmos()
	{
		DrawGizmos(0.5f);
	}
	
	private void DrawGizmos(float alpha)
	{
		Color color = Color.yellow;
		color.a = alpha;
		Gizmos.color = color;
		GizmosUtils.DrawCircleXZ(trans.position, aimZone.radius);
	}
}
