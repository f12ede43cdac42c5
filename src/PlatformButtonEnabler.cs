/*
 * When enabled, keeps the object active only if the supported list contains ANDROID, and after a
 * change repositions a UIGrid on the parent so the grid's layout follows the button appearing or
 * disappearing.
 */
#region Usings

using System.Collections.Generic;
using System.Linq;
using UnityEngine;

#endregion

[RequireComponent (typeof(UIButton))]
public class PlatformButtonEnabler : MonoBehaviour 
{
	private enum Platforms
	{
		ANDROID,
		IPHONE,
		WEB
	}

	#region Exposed Parameters

	[SerializeField]
	private List<Platforms> supportedPlatforms;

	#endregion

	#region MonoBehaviour

	private void OnEnable()
	{
		bool newState = true;

		newState = supportedPlatforms.Contains(Platforms.ANDROID);

		if (gameObject.activeSelf != newState)
		{
			gameObject.SetActive(newState);

			if (transform.HasParent(transform))
			{
				UIGrid grid = transform.parent.GetComponent<UIGrid>();
				if (grid != null)
				{
					grid.Reposition();
				}
			}
		}
	}

	#endregion
}
