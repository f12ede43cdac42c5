using System;
using UnityEngine;

/// <summary>
/// A text set in the inspector: a localization sheet and key, or, without a key, plain text.
/// </summary>
[Serializable]
public class SerializedString
{
	[SerializeField]
	private string sheet;

	[SerializeField]
	private string key;

	[SerializeField]
	private string text;

	private StringItem _value;

	/// <summary>
	/// Made once, so parameters set on it stay.
	/// </summary>
	public StringItem value
	{
		get
		{
			if (_value == null)
			{
				_value = string.IsNullOrEmpty(key) ? (StringItem)new UnlocalizedStringItem(text) : new Localization.LocalizedStringItem(sheet, key);
			}
			return _value;
		}
	}

	public static implicit operator StringItem(SerializedString serializedString)
	{
		return serializedString.value;
	}
}
