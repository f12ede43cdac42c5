using UnityEngine;

namespace SpaghettiMachine
{
	/// <summary>
	/// A behaviour a state machine turns on and off; subclasses react in OnActivate/OnDeactivate.
	/// </summary>
	public abstract class State : MonoBehaviour
	{
		public bool isActive { get; private set; }

		public void Activate()
		{
			isActive = true;
			OnActivate();
		}

		public void Deactivate()
		{
			isActive = false;
			OnDeactivate();
		}

		protected virtual void OnActivate()
		{
		}

		protected virtual void OnDeactivate()
		{
		}
	}
}
