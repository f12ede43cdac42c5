/*
 * Sends the panel's first output slot's data string the first time a screen with this object name
 * activates, then the second slot's on later activations; the static name set is shared by all
 * instances.
 */
#region Usings

using UnityEngine;
using Spaghetti;
using System.Collections.Generic;

#endregion

public class FirstPlayScreen : InterfaceScreen
{
    private static HashSet<string> activated = new HashSet<string>();
	protected override void Activate()
    {
        base.Activate();

        Slot[] outputSlots = panel.GetOutputSlots();

        int outputIndex = (activated.Add(name)) ? 0 : 1; 

        string dataString = outputSlots[outputIndex].GetDataString();

        SendEvent(dataString);
	}
}
