/*
 * Screen whose activation runs the base activation and then writes one debug log line.
 */
using UnityEngine;

public class IS_IntroLevel : InterfaceScreen 
{
	#region Overridden API
	protected override void Activate() {
		base.Activate();
		Debug.Log ("Zo, klaar.");
	}
	#endregion
}
