/*
 * Shows a confirm-type popup built from the serialized message, button labels and depth when the
 * screen activates, then waits for the popup's answer. Each of the three handlers turns its answer
 * into a flow event named Close, Cancel or Confirm and then drops all three subscriptions, so only
 * the first answer reaching this screen is forwarded.
 */
#region Usings

using UnityEngine;
using Spaghetti;

#endregion

/// <summary>
/// Confirmation screen collects use input 
/// </summary>
public class ConfirmationScreen : GUIInterfaceScreen
{
    #region Editor Assignable

    [SerializeField]
    private SerializedString popupMessage;

    [SerializeField]
    private SerializedString cancelButtonLabel;

    [SerializeField]
    private SerializedString closeButtonLabel;

    [SerializeField]
    private SerializedString confirmButtonLabel;

    [SerializeField]
    private int popupDepth = 3;

    #endregion

    protected override void Activate()
    {
        base.Activate();
        GameEvents.Invoke(new ShowPopUpEvent(PopUp.Type.Confirm, popupMessage, popupDepth)
            {
                cancelButtonLabel = cancelButtonLabel, 
                closeButtonLabel = closeButtonLabel,
                confirmButtonLabel = confirmButtonLabel
            });

        GameEvents.Subscribe<PopupCloseEvent>(Close);
        GameEvents.Subscribe<PopupCancelEvent>(Cancel);
        GameEvents.Subscribe<PopupConfirmEvent>(Confirm);
    }

    private void Close(PopupCloseEvent evt)
    {
        SendEvent("Close");
        Unsubscribe();
    }

    private void Cancel(PopupCancelEvent evt)
    {
        SendEvent("Cancel");
        Unsubscribe();
    }

    private void Confirm(PopupConfirmEvent evt)
    {
        SendEvent("Confirm");
        Unsubscribe();
    }

    /// <summary>
    /// Removing all three handlers together keeps answers to any later popup from being forwarded
    /// by this screen.
    /// </summary>
    private void Unsubscribe()
    {
        GameEvents.Unsubscribe<PopupCloseEvent>(Close);
        GameEvents.Unsubscribe<PopupCancelEvent>(Cancel);
        GameEvents.Unsubscribe<PopupConfirmEvent>(Confirm);
    }
}
