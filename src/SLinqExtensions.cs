/*
 * Extension methods that pass the common query operators straight to System.Linq.Enumerable, so
 * callers that import SLinq get them, plus Shuffle, which returns a randomly reordered copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SLinq
{
	/// <summary>
	/// The query operators the game uses, handed on to System.Linq, plus Shuffle.
	/// </summary>
	public static class SLinqExtensions
	{
		public static IEnumerable<TResult> Select<T, TResult>(this IEnumerable<T> source, Func<T, TResult> selector)
		{
			return Enumerable.Select(source, selector);
		}

		public static IEnumerable<T> Where<T>(this IEnumerable<T> source, Func<T, bool> predicate)
		{
			return Enumerable.Where(source, predicate);
		}

		public static T First<T>(this IEnumerable<T> source)
		{
			return Enumerable.First(source);
		}

		public static IEnumerable<T> Skip<T>(this IEnumerable<T> source, int count)
		{
			return Enumerable.Skip(source, count);
		}

		public static List<T> ToList<T>(this IEnumerable<T> source)
		{
			return Enumerable.ToList(source);
		}

		public static T[] ToArray<T>(this IEnumerable<T> source)
		{
			return Enumerable.ToArray(source);
		}

		public static IEnumerable<T> OrderBy<T, TKey>(this IEnumerable<T> source, Func<T, TKey> keySelector)
		{
			return Enumerable.OrderBy(source, keySelector);
		}

		public static bool Any<T>(this IEnumerable<T> source)
		{
			return Enumerable.Any(source);
		}

		/// <summary>
		/// The items in a random order from UnityEngine.Random.
		/// </summary>
		public static IEnumerable<T> Shuffle<T>(this IEnumerable<T> source)
		{
			// Shuffle builds a new list, so the source is enumerated once and is never reordered.
			List<T> list = Enumerable.ToList(source);
			// This is a Fisher–Yates pass: i walks down from the last index, and each step swaps
			// item i with a random index from 0 to i. Lists of 0 or 1 items come back unchanged.
			for(int i = list.Count - 1; i > 0; i--)
			{
				// Unity's integer Random.Range excludes its upper bound, so i + 1 lets i itself be
				// picked. With 3 items, i=2 picks from 0–2, then i=1 picks from 0–1.
				int j = UnityEngine.Random.Range(0, i + 1);
				T swap = list[i];
				list[i] = list[j];
				list[j] = swap;
			}
			return list;
		}
	}
}
