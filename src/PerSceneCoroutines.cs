using System.Collections;
using UnityEngine;

/// <summary>
/// Runs coroutines for plain objects on a scene object made on first use; they end with the scene.
/// </summary>
public class PerSceneCoroutines : MonoBehaviour
{
	private static PerSceneCoroutines instance;

	public static void Run(IEnumerator routine)
	{
		if(instance == null)
			instance = new GameObject("PerSceneCoroutines").AddComponent<PerSceneCoroutines>();
		instance.StartCoroutine(routine);
	}
}
