/*
 * Keeps one combined delegate per event type: Subscribe adds a handler to it, Unsubscribe removes
 * one, and Invoke calls them all.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Global publish/subscribe, keyed by the event's type.
/// </summary>
public static class GameEvents
{
	private static readonly Dictionary<Type, Delegate> handlers = new Dictionary<Type, Delegate>();

	public static void Subscribe<T>(Action<T> handler)
	{
		Delegate current;
		handlers.TryGetValue(typeof(T), out current);
		// Combining with a null current yields the handler alone, so a first subscription needs no
		// special case.
		handlers[typeof(T)] = Delegate.Combine(current, handler);
	}

	public static void Unsubscribe<T>(Action<T> handler)
	{
		Delegate current;
		if(handlers.TryGetValue(typeof(T), out current))
			handlers[typeof(T)] = Delegate.Remove(current, handler);
	}

	public static void Invoke<T>(T e)
	{
		Delegate current;
		// Removing the last handler leaves null stored, which this check skips.
		if(handlers.TryGetValue(typeof(T), out current) && current != null)
			((Action<T>)current)(e);
	}
}
