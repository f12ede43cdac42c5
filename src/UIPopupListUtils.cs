/*
 * Fills an NGUI popup list with one localized item per enum member name, and reads the selection
 * back by mapping the item's key or text to the enum member of that name.
 */
using SLinq;
using System;
using UnityEngine;

public static class UIPopupListUtils
{

	public static void PopulateFromEnum<T>(this UIPopupList list, string sheet = "application") {
    if(!typeof(T).IsEnum) {
      throw new ArgumentException("T is not an enum!");
    }

    list.items = Enum.GetNames(typeof(T)).Select(s => {
      return (StringItem) new Localization.LocalizedStringItem(sheet, s, StringItem.Effect.NoEffect);
    }).ToList();
  }

  public static T GetCurrentValue<T>(this UIPopupList list) {
    if(!typeof(T).IsEnum) {
      throw new ArgumentException("T is not an enum!");
    }

    string key;

    if(list.value is Localization.LocalizedStringItem) {
      key = ((Localization.LocalizedStringItem) list.value).key;
    }
    else if(list.value is UnlocalizedStringItem) {
      key = ((UnlocalizedStringItem) list.value).Value;
    }
    else {
      throw new Exception("The current value of this list is of unknown type");
    }

    // A name that matches no member of T yields default(T), the value zero, instead of an
    // exception.
    try {
      return (T) Enum.Parse(typeof(T), key);
    }
    catch {
      return default(T);
    }
  }
}
