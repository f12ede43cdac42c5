/*
 * Fires a volley of arrows, one for each ArrowAimZone under aimZonesRoot, when an ArrowRainRequest
 * names this launcher. The volley coroutine raises ArrowRainStart. It launches each arrow from the
 * point on the leftmostSpawn to rightmostSpawn segment nearest that arrow's random aim point, and
 * it spaces the launches by an interval shaped by arrowDistributionCurve. Each arrow's impact
 * callback counts arrowsInAir down, and ArrowRainFinish is raised when the count reaches zero.
 */
using System.Collections;
using System.Collections.Generic;
using SLinq;
using UnityEngine;

public class ArrowLauncher : MonoBehaviour
{
	[SerializeField]
	private GameObject arrowPrefab;
	
// Value Storage
	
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
	
	private int arrowsInAir = 0;
	
// Aim Zones
	public GameObject aimZonesRoot;
	private List<ArrowAimZone> aimZones;
	
	[SerializeField]
	private AnimationCurve arrowDistributionCurve;
	
	public Transform leftmostSpawn;
	public Transform rightmostSpawn;
	
// Inspector
	
	[SerializeField]
	private float minInterval = 0.1f;
	
	[SerializeField]
	private float maxInterval = 1f;
	
// Messaging
	
	private void Start()
	{
		// Zones are gathered once at Start, so zones added later are not used.
		aimZones = new List<ArrowAimZone>(aimZonesRoot.GetComponentsInChildren<ArrowAimZone>());
		
		GameEvents.Subscribe<ArrowRainRequest>(Loose);
	}

	private void OnDestroy()
	{
		GameEvents.Unsubscribe<ArrowRainRequest>(Loose);
	}
	
	private void Loose(ArrowRainRequest request)
	{
		// Only requests naming this launcher start a volley, and each such request starts a new
		// volley coroutine.
		if (request.Launcher != this) { return; }
		
		StartCoroutine("Volley");
	}

// Volley
	
	private IEnumerator Volley()
	{
		GameEvents.Invoke(new ArrowRainStart(this));
		
		Vector3 minPos = leftmostSpawn.position;
		Vector3 maxPos = rightmostSpawn.position;
		// The zones get a new random order for every volley.
		aimZones = aimZones.Shuffle().ToList();
		// Counted up for the whole volley here and down on impact, so ArrowRainFinish waits for
		// arrows not yet launched too.
		arrowsInAir += aimZones.Count;
		
		for (int i = 0; i < aimZones.Count; i++)
		{
			ArrowAimZone aaz = aimZones[i];
			
			Vector3 aimPoint = aaz.aimPoint;
			// The distance the spawn line has moved since the volley began, so arrows follow a
			// launcher that moves during the volley; it is zero if the launcher stays still.
			Vector3 offset = leftmostSpawn.position - minPos;
			
			float t;
			Vector3 launchPos = Line.ClosestPointOnLineSegment(aimPoint, minPos, maxPos, out t);
			GameObject arrow = (GameObject)GameObject.Instantiate(arrowPrefab, launchPos + offset, trans.rotation);
			
			Projectile proj = arrow.GetComponentInChildren<Projectile>();
			proj.Launch((aimPoint - launchPos - offset));
			
			ProjectileVerticalMovement pvm = arrow.GetComponentInChildren<ProjectileVerticalMovement>();
			pvm.Launch(aimPoint);
			
			ProjectileImpact imp = arrow.GetComponentInChildren<ProjectileImpact>();
			imp.OnImpact += OnArrowImpact;
			
			// Example: with 4 zones, i = 0 gives frac 0.25. A curve value of 0.5 then gives
			// Lerp(0.1, 1, 0.5) = 0.55 s before the next arrow, using the default intervals.
			float frac = (float)(i+1) / (float)(aimZones.Count);
			float fac = arrowDistributionCurve.Evaluate(frac);
			float interval = Mathf.Lerp(minInterval, maxInterval, fac);
			yield return new WaitForSeconds(interval);
		}
	}
	
	private void OnArrowImpact()
	{
		arrowsInAir--;
		// Finish fires once, when the last arrow has landed.
		if (arrowsInAir == 0)
		{
			GameEvents.Invoke(new ArrowRainFinish(this));
		}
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
		Vector3 min = leftmostSpawn.position;
		Vector3 max = rightmostSpawn.position;
		
		Gizmos.DrawSphere(min, 3f);
		Gizmos.DrawSphere(max, 3f);
		
		Gizmos.DrawLine(min, max);
	}
}
