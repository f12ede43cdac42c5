using UnityEngine;

namespace SpaghettiMachine
{
	/// <summary>
	/// A behaviour a state machine turns on and off; subclasses react in OnActivate/OnDeactivate.
	/// </summary>
	public abstract class State : MonoBehaviour
	{
		private bool _isActive;
		public bool isActive
		{
			get { return _isActive; }
		}

		public void Activate()
		{
			_isActive = true;
			OnActivate();
		}

		public void Deactivate()
		{
			_isActive = false;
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
