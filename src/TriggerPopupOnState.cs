/*
 * Shows a popup whenever the referenced InterfaceScreen activates, after timeOffset seconds and
 * only if the ShowTutorial option is on. Update keeps writing the configured replacement
 * parameters into the localized header and body strings, so they are in place when the delayed
 * popup is raised.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// This MonoBehavior is used to trigger a popup when an InterfaceScreen activates.
/// </summary>
public class TriggerPopupOnState : MonoBehaviour
{
	/// <summary>
	/// Pairs a parameter name with the plain text that replaces it; the text is wrapped as an
	/// UnlocalizedStringItem with no effect.
	/// </summary>
	[System.Serializable]
	public class ReplaceParameter 
	{
		public string paramater;
		public string to;
	}

	[SerializeField]
	private float timeOffset = 0.0f;

	[SerializeField]
	private InterfaceScreen interfaceScreen;

	[SerializeField]
	private SerializedString popupHeader;

	[SerializeField]
	private SerializedString popupBody;

	[SerializeField]
	private bool useAltBodyWebPlayer;

	[SerializeField]
	private SerializedString popupWebPlayerBody;	

	[SerializeField]
	private bool triggerMouseLockAfterPopup;

	[SerializeField]
	private ReplaceParameter[] headerParameters;

	[SerializeField]
	private ReplaceParameter[] bodyParameters;

	[SerializeField]
	private ReplaceParameter[] bodyWebParameters;

	[SerializeField]
	private PopUp.Type popupType = PopUp.Type.AlertTick;

	#region MonoBehaviour
	protected void OnEnable () 
	{
		interfaceScreen.onActivated += OnInterfaceScreenActivated;
	}
	
	protected void OnDisable () 
	{
		interfaceScreen.onActivated -= OnInterfaceScreenActivated;
	}

	/// <summary>
	/// Every ReplaceParameter is set again on each frame; strings that are not LocalizedStringItem
	/// are left as they are.
	/// </summary>
	protected void Update()
	{
		if(popupHeader.value is Localization.LocalizedStringItem)
		{
			foreach(ReplaceParameter p in headerParameters) 
			{
				(popupHeader.value as Localization.LocalizedStringItem).SetParameter(p.paramater, new UnlocalizedStringItem(p.to, StringItem.Effect.NoEffect));
			}
		}

		if(popupBody.value is Localization.LocalizedStringItem)
		{
			foreach(ReplaceParameter p in bodyParameters)
			{
				(popupBody.value as Localization.LocalizedStringItem).SetParameter(p.paramater, new UnlocalizedStringItem(p.to, StringItem.Effect.NoEffect));
			}
		}

		if(popupWebPlayerBody.value is Localization.LocalizedStringItem)
		{
			foreach(ReplaceParameter p in bodyWebParameters)
			{
				(popupWebPlayerBody.value as Localization.LocalizedStringItem).SetParameter(p.paramater, new UnlocalizedStringItem(p.to, StringItem.Effect.NoEffect));
			}
		}
	}
	#endregion

	#region Private
	private void OnInterfaceScreenActivated (InterfaceScreen interfaceScreen)
	{
		// Stopping by name first means a repeated activation restarts the delay rather than
		// queuing a second popup.
		StopCoroutine("DoPopup");
		StartCoroutine("DoPopup");
	}

	private void OnPopupDone (PopupCloseEvent evt) 
	{
		GameEvents.Unsubscribe<PopupCloseEvent>(OnPopupDone);
	}
	
	private IEnumerator DoPopup ()
	{
		Timer t = new Timer(timeOffset);
		while (t)
		{
			yield return null;
		}
		
		bool showTutorial = Options.Manager.Get<Options.ShowTutorial>().Value;
		if (showTutorial)
		{
			// The alternative body is used only when the flag is set and the game runs as a web
			// player.
			StringItem bodyItem = useAltBodyWebPlayer && Application.isWebPlayer ? popupWebPlayerBody.value : popupBody.value;
			
			GameEvents.Invoke<ShowPopUpEvent>(new ShowPopUpEvent(popupType, bodyItem, 3));

			if(triggerMouseLockAfterPopup)
			{
				// OnPopupDone removes this subscription on the first PopupCloseEvent, so each
				// popup listens for one close.
				GameEvents.Subscribe<PopupCloseEvent>(OnPopupDone);
			}
		}
	}
	#endregion
}
