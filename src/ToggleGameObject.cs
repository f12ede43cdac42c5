/*
 * Enable and Disable set objectRoot active or inactive.
 */
using UnityEngine;

public class ToggleGameObject : MonoBehaviour
{
	[SerializeField]
	public GameObject objectRoot;

	void Enable()
	{
		objectRoot.SetActive( true );
	}
	
	void Disable()
	{
		objectRoot.SetActive( false );
	}
}
