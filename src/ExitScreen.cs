/*
 * On activation, announces the quit as a flow event and then asks the application to close.
 */
#region Usings

using UnityEngine;
using Spaghetti;

#endregion

public class ExitScreen : InterfaceScreen
{
    protected override void Activate()
    {
        base.Activate();
        FlowEvents.Invoke(new QuitGameEvent());
        Application.Quit();
    }
}
