/*
 * One reusable popup that, while enabled, answers ShowPopUpEvent by setting body text, panel depth
 * and the buttons for the requested type, optionally pausing time through TimeManager. Button
 * messages call Close, Cancel or Confirm, which remove the time modifier, fade the popup out after
 * 0.3 seconds and raise the matching popup event for listeners such as a confirmation screen. Keys
 * in closePopupKeys act as Close for alerts and Confirm for confirm popups. The tutorial toggle
 * mirrors the ShowTutorial option both ways.
 */
#region Usings

using System.Collections;
using UnityEngine;

#endregion

/// <summary>
/// PopUp through which to communicate with the user.
/// </summary>
public class PopUp : MonoBehaviour
{
    #region Constants

    public enum Type
    {
        Alert,
        AlertTick,
        Confirm,
        Loading
    }
    #endregion

    #region Editor Assignable

    [SerializeField]
    private GameObject popupGameObject;

    [SerializeField]
    private UILabel bodyLabel;

    [SerializeField]
    private UIToggle tutorialToggle;

    [SerializeField]
    private UIButton buttonCancel;

    [SerializeField]
    private UIButton buttonClose;

    [SerializeField]
    private UIButton buttonConfirm;
    
    [SerializeField]
    private KeyCode[] closePopupKeys;

    [SerializeField]
    private bool modifyTime = true;

    #endregion

    private UILabel buttonCancelLabel;
    private UILabel buttonCloseLabel;
    private UILabel buttonConfirmLabel;

    private UIPanel _panel = null;

    private UIPanel panel
    {
        get
        {
            // Looked up on first use and cached; the lookup repeats only while it keeps returning
            // null.
            return _panel = _panel ?? GetComponentInChildren<UIPanel>();
        }
    }

    /// <summary>
    /// Type of the popup last shown, used to decide what a close key does.
    /// </summary>
    private Type popupType;

    #region Messages from Buttons

    public void Close()
    {
        ClosePopup();
        GameEvents.Invoke(new PopupCloseEvent());
    }

    public void Cancel()
    {
        ClosePopup();       
        GameEvents.Invoke(new PopupCancelEvent());
    }

    public void Confirm()
    {
        ClosePopup();
        GameEvents.Invoke(new PopupConfirmEvent());
    }

    #endregion

    #region Private methods

    private void ClosePopup()
    {
        StartCoroutine("FadeOut");

        TimeManager.RemoveTimeModifier(this);
    }

    private IEnumerator FadeOut()
    {
        Timer t = new Timer(0.3f, true);

        while (t)
        {
            yield return null;
        }

        popupGameObject.SetActive(false);
    }

    #endregion

    #region MonoBehaviour

    protected void Start()
    {
        // The popup is briefly activated because GetComponentInChildren skips inactive objects by
        // default, so the button labels would not be found while hidden; it is hidden again right
        // after.
        popupGameObject.SetActive(true);

        buttonCancelLabel = buttonCancel.GetComponentInChildren<UILabel>();
        buttonCloseLabel = buttonClose.GetComponentInChildren<UILabel>();
        buttonConfirmLabel = buttonConfirm.GetComponentInChildren<UILabel>();

        popupGameObject.SetActive(false);

        tutorialToggle.value = Options.Manager.Get<Options.ShowTutorial>().Value;
        EventDelegate.Add(tutorialToggle.serializedOnChange, OnTutorialToggle);
    }

    protected void OnEnable()
    {
        GameEvents.Subscribe<ShowPopUpEvent>(OnShowPopUpEvent);
    }

    protected void OnDisable()
    {
        GameEvents.Unsubscribe<ShowPopUpEvent>(OnShowPopUpEvent);
    }

    protected void OnDestroy()
    {
        TimeManager.RemoveTimeModifier(this);
        EventDelegate.Remove(tutorialToggle.serializedOnChange, OnTutorialToggle);
    }

    protected void Update()
    {
        // Re-read every frame so option changes made elsewhere show on the toggle.
        tutorialToggle.value = Options.Manager.Get<Options.ShowTutorial>().Value;

        for (int i = 0; i < closePopupKeys.Length; ++i)
        {
            if (popupGameObject.activeSelf && Input.GetKeyDown(closePopupKeys[i]))
            {
                // Only the first matching key is handled per frame, and only while a popup is
                // shown, so one press cannot close twice.
                RequestClosePopup();
                break;
            }
        }
    }

    private void RequestClosePopup()
    {
        switch (popupType)
        {
            case Type.Alert:
            case Type.AlertTick:
                Close();
                break;
            case Type.Confirm:
                Confirm();
                break;
            // Loading popups ignore close keys.
            default:
                break;
        }
    }
    #endregion

    private void OnShowPopUpEvent(ShowPopUpEvent e)
    {
        // Stops a fade still running from a previous close, which would otherwise hide this popup
        // when it ends.
        StopCoroutine("FadeOut");

        popupGameObject.SetActive(true);

        bodyLabel.text = e.body;

        if (modifyTime)
        {
            TimeManager.AddPauseTimeModifier(this);
        }

        panel.depth = e.depth;

        popupType = e.type;

        // Everything is hidden first, then shown by type: Alert gets Close, AlertTick adds the
        // tutorial toggle, Confirm gets Cancel and Confirm, and Loading gets no buttons.
        tutorialToggle.gameObject.SetActive(false);
        buttonCancel.gameObject.SetActive(false);
        buttonClose.gameObject.SetActive(false);
        buttonConfirm.gameObject.SetActive(false);

        if (popupType == Type.Alert || popupType == Type.AlertTick)
        {
            buttonClose.gameObject.SetActive(true);

            if (popupType == Type.AlertTick)
            {
                tutorialToggle.gameObject.SetActive(true);
            }
        }
        else if (popupType == Type.Confirm)
        {
            buttonCancel.gameObject.SetActive(true);
            buttonConfirm.gameObject.SetActive(true);
        }

        // All three labels are set even when their buttons stay hidden.
        buttonCancelLabel.text = e.cancelButtonLabel;
        buttonCloseLabel.text = e.closeButtonLabel;
        buttonConfirmLabel.text = e.confirmButtonLabel;

        int listeners = e.confirmCallback.GetInvocationList().Length;

        // There is something subscribed, so locally handle button presses
        if (listeners > 1)
        {
            // Declared before assignment so the lambda can remove itself from both buttons on the
            // first press where b is true, then run the caller's callback.
            System.Action<bool> callback = null;
            callback = (bool b) =>
            {
                if (b)
                {
                    buttonConfirm.onPressed -= callback;
                    buttonClose.onPressed -= callback;

                    e.confirmCallback();
                }
            };

            buttonConfirm.onPressed += callback;
            buttonClose.onPressed += callback;
        }

        // The close button stays unclickable for half a second after showing; restarting
        // ColliderEnabler keeps a single timer running.
        buttonClose.collider.enabled = false;

        StopCoroutine("ColliderEnabler");
        StartCoroutine("ColliderEnabler");
    }

    private void OnTutorialToggle()
    {
        Options.Manager.Get<Options.ShowTutorial>().Value = tutorialToggle.value;
    }

    private IEnumerator ColliderEnabler()
    {
        Timer t = new Timer(.5f, true);

        while (t)
        {
            yield return null;
        }

        buttonClose.collider.enabled = true;
    }
}
