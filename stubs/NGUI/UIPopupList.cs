// Stand-in for NGUI's UIPopupList: a drop-down of text items and the chosen one.
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : MonoBehaviour
{
	public List<StringItem> items = new List<StringItem>();
	public StringItem value;
}
