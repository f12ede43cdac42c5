/*
 * Spawns a splash prefab and plays a sound when this trigger first meets a collider on a water
 * layer, placed at the override transform if one is set or else at this object.
 */
using UnityEngine;

public class SplashOnImpact : MonoBehaviour
{
	[SerializeField]
	private GameObject impactSplash;

	[SerializeField]
	private LayerMask waterLayer;

	[SerializeField]
	private AudioAsset splashSFX;

	[SerializeField]
	private Transform overrideTransform;

	private bool spawnedSplash;

	void OnTriggerEnter( Collider c )
	{
		if( waterLayer.Contains( c.gameObject.layer ) )
		{
			if( !spawnedSplash )
			{
				Transform positionTransform;

				if( overrideTransform != null )
				{
					positionTransform = overrideTransform;
				}
				else
				{
					positionTransform = transform;
				}

				Instantiate( impactSplash, positionTransform.position, Quaternion.identity );
				// spawnedSplash is never cleared, so later water contacts do nothing.
				spawnedSplash = true;
				AudioPlayer.Blast( splashSFX, positionTransform.position );
			}
		}
	}
}
