/*
 * Supplies spawn points from this object's direct children in random order, and draws gizmos for
 * them. GetSpawnPoints shuffles every point, then applies each condition to the previous result
 * and stops at the first condition that matches nothing. It fills the result from the narrowest
 * filtered set outward to the full set, so points meeting more conditions come first.
 * IsOutsideFrustum and IsForward are conditions based on the main camera.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using SLinq;

public class SpawnGroup : MonoBehaviour
{
	[SerializeField] Color color;
	Camera _cam;
	Camera cam
	{
		get
		{
			if (_cam == null)
			{
				_cam = Camera.main;
			}
			return _cam;
		}
	}

	List<Transform> _allPositions;
	/// <summary>
	/// Cached on first use, so children added afterwards are not included.
	/// </summary>
	List<Transform> allPositions
	{
		get
		{
			if (_allPositions == null)
			{
				_allPositions = new List<Transform>();
				foreach (Transform t in transform)
				{
					_allPositions.Add(t);
				}
			}
			return _allPositions;
        }
	}

	/// <summary>
	/// Built fresh on each access, so every SpawnPoint copies the current pose of its transform.
	/// </summary>
	List<SpawnPoint> allSpawnPoints
	{
		get
		{
			List<SpawnPoint> points = new List<SpawnPoint>();
			foreach (Transform t in allPositions)
			{
				points.Add(new SpawnPoint(t));
			}
			return points;
        }
    }

	public SpawnPoint GetSpawnPoint()
	{
		return GetSpawnPoints(1, new Func<SpawnPoint, bool>[0])[0];
	}

	public SpawnPoint GetSpawnPoint(params Func<SpawnPoint, bool>[] conditions)
	{
		return GetSpawnPoints(1, conditions)[0];
    }

	public List<SpawnPoint> GetSpawnPoints(int number, params Func<SpawnPoint, bool>[] conditions)
	{
		// A count of zero logs an error and returns null, so callers must handle a null list.
		if (number == 0) { Debug.LogError("Trying to request 0 SpawnPoints! This is silly."); return null; }
		IEnumerable<SpawnPoint> allSpawnPointsQuery = allSpawnPoints.OrderBy(item => UnityEngine.Random.value);
		Stack<IEnumerable<SpawnPoint>> selection = new Stack<IEnumerable<SpawnPoint>>();
		selection.Push(allSpawnPointsQuery);
		foreach (Func<SpawnPoint, bool> condition in conditions)
		{
			IEnumerable<SpawnPoint> innerConditionQuery = selection.Peek().Where(condition).ToArray();
			if (!innerConditionQuery.Any())
			{
				break;
			}
			selection.Push(innerConditionQuery);
		}
		// If too few points exist, the remaining slots keep the default SpawnPoint value.
		SpawnPoint[] result = new SpawnPoint[number];
		int resultIndex = 0;
		// The stack yields the last pushed set first. Take conditions A and B, where A keeps 3 of
		// 5 points and B keeps 1 of those: B's point comes first, then A's other two, then the
		// remaining two.
		foreach(IEnumerable<SpawnPoint> s in selection)
		{
			foreach (SpawnPoint point in s)
			{
				// A wider set holds the narrower ones' points again; each point is given once.
				if (Array.IndexOf(result, point, 0, resultIndex) >= 0) continue;
				try
				{
					result[resultIndex++] = point;
				}
				catch (Exception)
				{
					Debug.LogError("Can't assign element " + resultIndex + " to Array of Length " + result.Length + "!");
				}
				if (resultIndex >= number)
				{
					return result.ToList();
				}
            }
		}
		return result.ToList();
	}

    public bool IsOutsideFrustum(SpawnPoint point)
    {
        // With no camera, or a disabled one, the point does not count as outside.
        if (cam == null || !cam.enabled)
        {
            return false;
        }
        Vector3 viewPos = cam.WorldToViewportPoint(point.position);
        // A point counts as outside when its viewport x or y falls outside 0 to 1, or it lies
        // behind the camera (z below 0).
        return viewPos.x < 0 || viewPos.x > 1 || viewPos.y < 0 || viewPos.y > 1 || viewPos.z < 0;
    }

    public bool IsForward(SpawnPoint point)
    {
        // Compares horizontal directions only. A dot product above 0.7 means within about 45.6
        // degrees of the camera's facing.
        return Vector3.Dot(cam.transform.forward.FlattenY().normalized, (point.position - cam.transform.position).FlattenY().normalized) > 0.7f;
    }

    void OnDrawGizmosSelected()
    {
        DrawGizmos(color);
    }

    void OnDrawGizmos()
    {
        // Unselected groups are drawn at 60% of the color's alpha.
        Color semiTransparent = new Color(color.r, color.g, color.b, color.a * 0.6f);
        DrawGizmos(semiTransparent);
    }

    void DrawGizmos(Color c)
    {
        foreach (Transform t in transform)
        {
            if (t != null)
            {
                Gizmos.color = new Color(1, 1, 1, c.a);

                // Two short white lines in front of the upper sphere show which way the child
                // faces.
                Vector3 pos = t.position + Vector3.up * 1.3f + t.right * 0.1f + t.forward * 0.2f;
                Gizmos.DrawLine(pos, pos + t.forward * 0.5f);
                pos -= t.right * 0.2f;
                Gizmos.DrawLine(pos, pos + t.forward * 0.5f);

                Gizmos.color = c;
                Gizmos.DrawSphere(t.position + Vector3.up * 1.3f, 0.3f);
                Gizmos.DrawSphere(t.position + Vector3.up * 0.5f, 0.5f);
            }
        }
    }
}
