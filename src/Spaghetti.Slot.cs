using UnityEngine;

namespace Spaghetti
{
	/// <summary>
	/// An output slot of a panel: its data string (an event name or a checkpoint id) and the screen
	/// it links to.
	/// </summary>
	[System.Serializable]
	public class Slot
	{
		[SerializeField]
		private string dataString;

		[SerializeField]
		internal InterfaceScreen target;

		public Slot(string dataString, InterfaceScreen target)
		{
			this.dataString = dataString;
			this.target = target;
		}

		public string GetDataString()
		{
			return dataString;
		}
	}
}
