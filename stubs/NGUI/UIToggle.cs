// Stand-in for NGUI's UIToggle: a checkbox whose value changes run serializedOnChange; a click (OnClick) checks it.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	public List<EventDelegate> serializedOnChange = new List<EventDelegate>();

	public event Action<UIToggle> onToggleClicked = delegate { };

	[SerializeField] private bool _value;

	public bool value
	{
		get { return _value; }
		set
		{
			if(_value == value)
				return;
			_value = value;
			EventDelegate.Execute(serializedOnChange);
		}
	}

	private void OnClick()
	{
		value = !value;
		onToggleClicked(this);
	}
}
