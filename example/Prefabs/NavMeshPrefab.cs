// The level's navigation mesh: four 10 m squares around the origin sharing their corners; the north-east
// one is a closed ledge the player may stand on but no AI paths into.
using System.Collections.Generic;
using UnityEngine;
using B = Build;

public static class NavMeshPrefab
{
	public static NavigationMesh Build()
	{
		GameObject mesh = B.Object("NavMesh");
		Transform[,] corner = new Transform[3, 3];
		for(int x = 0; x < 3; x++)
		{
			for(int z = 0; z < 3; z++) corner[x, z] = B.Object("Corner " + x + z, mesh.transform, new Vector3(x * 10f - 10f, 0f, z * 10f - 10f)).transform;
		}
		Polygon(mesh, "South-west", false, corner[0, 0], corner[1, 0], corner[1, 1], corner[0, 1]);
		Polygon(mesh, "South-east", false, corner[1, 0], corner[2, 0], corner[2, 1], corner[1, 1]);
		Polygon(mesh, "North-west", false, corner[0, 1], corner[1, 1], corner[1, 2], corner[0, 2]);
		Polygon(mesh, "Ledge", true, corner[1, 1], corner[2, 1], corner[2, 2], corner[1, 2]);
		return mesh.AddComponent<NavigationMesh>();
	}

	private static void Polygon(GameObject mesh, string name, bool closed, params Transform[] corners)
	{
		B.Add<NavigationPolygon>(B.Object(name, mesh.transform), "corners", new List<Transform>(corners), "closed", closed);
	}
}
