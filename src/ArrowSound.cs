/*
 * Plays one random fly-by sound from flySounds at the arrow's position on the first frame it is
 * both approaching the main camera and within playDistance, then disables itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArrowSound : MonoBehaviour
{
	public float playDistance = 25.0f;
	float sqrPlayDistance;

	Transform trans;
	Transform cam;
	Projectile arrow;
	public List<AudioAsset> flySounds = new List<AudioAsset>();

	float prevDistance = float.PositiveInfinity;
	float currDistance = float.PositiveInfinity;
	bool played = false;
	void Start()
	{
		if (Camera.main == null)
		{
			return;
		}
		cam = Camera.main.transform;
	    trans = transform;
	    arrow = GetComponent<Projectile>();
		sqrPlayDistance = playDistance * playDistance;
	}

	void Update()
	{
	    if (arrow == null)
	    {
	        return;
	    }
	    if (played) { return; }
		currDistance = (cam.position - trans.position).sqrMagnitude;
		// Squared distances are compared, so with playDistance 25 the limit is 625. prevDistance
		// starts at infinity, so the first frame always counts as approaching.
		if (currDistance < prevDistance && currDistance < sqrPlayDistance)
		{
			AudioPlayer.Blast(flySounds.PickRandom(), trans.position); 
			played = true;
			enabled = false;
		}
		prevDistance = currDistance;
	}
}
