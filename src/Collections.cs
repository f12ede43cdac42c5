using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Random picks from lists and arrays.
/// </summary>
public static class Collections
{
	public static T PickRandom<T>(this IList<T> list)
	{
		return list[Random.Range(0, list.Count)];
	}

	public static T PickRandomAndRemove<T>(this List<T> list)
	{
		int index = Random.Range(0, list.Count);
		T item = list[index];
		list.RemoveAt(index);
		return item;
	}
}
