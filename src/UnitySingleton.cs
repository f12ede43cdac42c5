using UnityEngine;

/// <summary>
/// A MonoBehaviour of which one instance lives: Instance finds it or makes it, and any later copy
/// destroys its object on Awake.
/// </summary>
public class UnitySingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if(instance == null)
			{
				instance = FindObjectOfType<T>();
				if(instance == null)
					instance = new GameObject(typeof(T).Name).AddComponent<T>();
			}
			return instance;
		}
	}

	protected virtual void Awake()
	{
		if(instance == null)
			instance = this as T;
		else if(instance != this)
			Destroy(gameObject);
	}
}
