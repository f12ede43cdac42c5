using System.Collections.Generic;
using UnityEngine;

namespace Spaghetti
{
	/// <summary>
	/// A flow node's panel: its output slots in order.
	/// </summary>
	[System.Serializable]
	public class Panel
	{
		[SerializeField]
		private List<Slot> outputSlots = new List<Slot>();

		public Slot[] GetOutputSlots()
		{
			return outputSlots.ToArray();
		}

		public void AddOutputSlot(string dataString, InterfaceScreen target)
		{
			outputSlots.Add(new Slot(dataString, target));
		}
	}
}
