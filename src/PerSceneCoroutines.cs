using System.Collections;

/// <summary>
/// Runs coroutines for plain objects on a scene object made on first use; they end with the scene.
/// </summary>
public class PerSceneCoroutines : UnitySingleton<PerSceneCoroutines>
{
	public static void Run(IEnumerator routine)
	{
		Instance.StartCoroutine(routine);
	}
}
