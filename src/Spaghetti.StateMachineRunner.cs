using UnityEngine;

namespace Spaghetti
{
	/// <summary>
	/// Starts a flow: enters its entry screen once the scene has started.
	/// </summary>
	public class StateMachineRunner : MonoBehaviour
	{
		[SerializeField]
		private InterfaceScreen entry;

		private void Start()
		{
			entry.Enter();
		}
	}
}
