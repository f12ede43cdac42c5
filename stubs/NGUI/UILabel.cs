// Stand-in for NGUI's UILabel: the text item it shows (kept as state; its Value is the shown text).
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public StringItem text;

	/// <summary>
	/// Fills a parameter of the label's localized text.
	/// </summary>
	public void SetParameter(string name, StringItem value)
	{
		((Localization.LocalizedStringItem)text).SetParameter(name, value);
	}
}
