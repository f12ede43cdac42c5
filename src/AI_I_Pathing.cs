using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the set of navmesh polygons reachable from the agent's polygon. Turns A* paths into a
/// straight steering line toward a node a few steps ahead.
/// </summary>
public class AI_I_Pathing: MonoBehaviour {

	public NavigationEntity navigationEntity;
	
	// Adjustment for how much of the path the agent looks ahead to see where it
	// might want to go next. Higher values makes the agent more likely to avoid
	// the immediate and unintelligent path. 
	public int lookAheadAmount = 3;
	public float corneringMargin = 0.15f;
	
	private Line currentLine;
	
	List<IAStarNode> lastPath;
	HashSet<NavigationPolygon> _reachablePolygons;
	/// <summary>
	/// Built on first access. While the agent has no current polygon it stays null, and each later
	/// access tries again.
	/// </summary>
	public HashSet<NavigationPolygon> reachablePolygons {
		get {
			if (_reachablePolygons == null) {
				_reachablePolygons = GetReachablePolygons();
			}
			return _reachablePolygons;
		}
		private set {
			_reachablePolygons = value;
		}
	}
	
	/// <summary>
	/// A new path is computed only on frames where pathingFrame is true.
	/// </summary>
	FrameDistributionID<AI_I_Pathing> pathingFrame = new FrameDistributionID<AI_I_Pathing>(10);
	
	/// <summary>
	/// The reachable set was grown from the old polygon, so it is rebuilt from the polygon found at
	/// the new position.
	/// </summary>
	public void OnNavmeshTeleport (Vector3 newPosition) {
		UnityEngine.Debug.Log("Hey, I was teleported across the field!", navigationEntity.connectedGameObject);
		navigationEntity.currentPolygon = NavigationMesh.FindPolygonForPoint(newPosition);
		if (navigationEntity.currentPolygon != null) {
			navigationEntity.currentPolygon.DrawEdges(Color.green);
		}
		OnNavMeshUpdated(navigationEntity.currentPolygon);
	}
	
	// Start is only called when the scene is activated. This means that our 
	// component must assume responsibility for its own belonging polygon.
	public void OnNavMeshUpdated (NavigationPolygon changedPoly) {
		_reachablePolygons = GetReachablePolygons();
	}
	
	private HashSet<NavigationPolygon> GetReachablePolygons () {
		// This can be null at this point if we get a start-event out of order.
		if (navigationEntity.currentPolygon == null) {
			return null;
		}
		
		HashSet<NavigationPolygon> visited = new HashSet<NavigationPolygon>();
		
		visited.Add(navigationEntity.currentPolygon);
		visited = GetReachableNeighbours(navigationEntity.currentPolygon, visited);
		return visited;
	}
	
	/// <summary>
	/// Depth-first flood fill through used neighbours the entity can access. The visited set both
	/// collects the result and stops revisits. Recursion depth grows with the size of the connected
	/// region.
	/// </summary>
	private HashSet<NavigationPolygon> GetReachableNeighbours (NavigationPolygon currentPoly, HashSet<NavigationPolygon> visited) {
		foreach (NavigationPolygon neighbour in currentPoly.neighbours) {
			if (neighbour.used && !visited.Contains(neighbour) && neighbour.IsAccessibleFor(navigationEntity)) {
				visited.Add(neighbour);
				GetReachableNeighbours(neighbour, visited);
			}
		}
		return visited;
	}
	
	/// <summary>
	/// If no polygon is found for the point, the result is false.
	/// </summary>
	public bool IsReachable (Vector3 position) {
		return IsReachable(NavigationMesh.FindPolygonForPoint(position));
	}
	
	/// <summary>
	/// Also false while the reachable set is unknown.
	/// </summary>
	public bool IsReachable (NavigationPolygon polygon) {
		if (reachablePolygons == null) {
			// Hm, we could call this "uninitialised", unknown or error. We can't say "unreachable" unless we know that for sure.
			return false;
		}
		return polygon != null && reachablePolygons.Contains(polygon);
	}
	
	public List<IAStarNode> GetPath (INavigationEntity traveller, INavigationEntity target) {
		if (traveller.currentPolygon == null || target.currentPolygon == null) {
			return null;
		}
		
		// On other frames, the path from the last computing call is returned as is.
		if (pathingFrame) {
			lastPath = AStar.GetPath(traveller.currentPolygon, target.currentPolygon, traveller);
		}
		return lastPath;
	}
	
	public Line GetLine (List<IAStarNode> path, INavigationEntity traveller, INavigationEntity target) {
		if (path == null || path.Count == 0 || traveller.currentPolygon == null || target.currentPolygon == null) {
			return null;
		}
		
		Vector3 position = traveller.position;
		// Starts as a zero-length line at the traveller. FindLine returns it unchanged when the
		// indices are out of range.
		currentLine = new Line(position, position);
		
		int lastIndex = path.Count - 1;
		
		// The index of the node that the agent is currently on. It *should* be in our path list, but not always.
		// Clamped as a precaution.
		int currentIndex = Mathf.Clamp(path.IndexOf(traveller.currentPolygon), 0, lastIndex);
		
		// The index of the target node, i.e. where we want the agent to go.
		// If the target node is not in the path, the last node is used instead.
		int targetNodeIndex = path.IndexOf(target.currentPolygon);
		if (targetNodeIndex < 0) targetNodeIndex = lastIndex;
		
		// The current focus point for the path. Normally set to the next node in the path to the target node.
		int focusIndex = targetNodeIndex;
		
		// How far in the path shall the agent look towards the target?
		// If the target node is further than [lookAheadAmount] nodes , then look [lookAheadAmount] nodes ahead.
		// Otherwise, look to the target node.
		if (focusIndex - currentIndex > lookAheadAmount) {
			focusIndex = Mathf.Min(currentIndex + lookAheadAmount, lastIndex);
		}
		
		return FindLine(path, currentIndex, focusIndex, traveller, target);
	}
	
	/// <summary>
	/// Tries the furthest focus node first. If the straight line leaves through no edge or into an
	/// inaccessible polygon, it retries one node nearer, ending at the neighbour case handled by
	/// FindLastStep.
	/// </summary>
	protected Line FindLine (List<IAStarNode> path, int currentIndex, int focusIndex, INavigationEntity traveller, INavigationEntity target) {
		
		// If something went very wrong with steering, we can be far off the path. Return something to
		// make the agent pull himself together, until we have a new path.
		if (currentIndex >= path.Count || focusIndex >= path.Count || focusIndex < 0 || currentIndex < 0) {
			return currentLine;
		}
		
		NavigationPolygon currentNode = (NavigationPolygon)path[currentIndex];
		NavigationPolygon lookTowardsNode = (NavigationPolygon)path[focusIndex];
		
		// This means that lookTowardsNode was the target node.
		bool lastIsTargetNode = lookTowardsNode == target.currentPolygon;
		// If lookTowardsNode == currentNode, we need to look at Player or target.position.
		bool currentIsTargetNode = lookTowardsNode == currentNode;
		
		if (currentIsTargetNode) {
			currentLine.destination = lastIsTargetNode ? target.position : currentNode.playerPosition;
			return currentLine;
		}
		
		if (focusIndex == currentIndex+1) {
			return FindLastStep(currentNode, lookTowardsNode, traveller, target, lastIsTargetNode);
		}
		
		// The next focusIndex is not the last.
		currentLine.destination = lastIsTargetNode ? target.position : lookTowardsNode.playerPosition;
		NavigationPolygon currentPoly = currentNode;
		// Follows the line polygon by polygon through each crossed edge until it reaches the focus
		// polygon.
		while (currentPoly != lookTowardsNode) {
			PolygonEdge edge = currentPoly.GetEdgeIntersect(currentLine, traveller);
			
			// If the line leaves through no edge or into an inaccessible polygon, look at a nearer node instead.
			if (edge == null || !edge.polygon.IsAccessibleFor(traveller)) {
				return FindLine(path, currentIndex, focusIndex-1, traveller, target);
			}
			
			currentPoly = edge.polygon;
		}
		return currentLine;
	}
	
	/// <summary>
	/// Goes straight when the line to the next node crosses an edge of the current polygon.
	/// Otherwise it aims at the shared edge's crossing point, clamped away from both corners. A
	/// margin of 0.15 on a 2 m edge keeps the point at least 0.3 m from either end.
	/// </summary>
	Line FindLastStep (NavigationPolygon cur, NavigationPolygon last, INavigationEntity traveller, INavigationEntity target, bool lastIsTargetNode) {
		// Do what we normally do, check if can go straight to the player.
		currentLine.destination = lastIsTargetNode ? target.position : last.playerPosition;
		PolygonEdge edge = cur.GetEdgeIntersect(currentLine, traveller);
		
		if (edge != null) {
			return currentLine;
		}
		edge = NavigationPolygon.GetNeighbourEdge(cur, last);
		float fromT = edge.GetEdgeIntersect(currentLine);
		currentLine.destination = edge.from.position + (edge.to.position-edge.from.position) * Mathf.Clamp(fromT, corneringMargin, 1f-corneringMargin);
		return currentLine;
	}

}
