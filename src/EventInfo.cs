using System;

/// <summary>
/// An event with one argument that listeners subscribe to.
/// </summary>
public class EventInfo<T>
{
	private Action<T> handlers = delegate { };

	public void Subscribe(Action<T> handler)
	{
		handlers += handler;
	}

	public void Invoke(T arg)
	{
		handlers(arg);
	}
}

/// <summary>
/// An event with two arguments that listeners subscribe to.
/// </summary>
public class EventInfo<T1, T2>
{
	private Action<T1, T2> handlers = delegate { };

	public void Subscribe(Action<T1, T2> handler)
	{
		handlers += handler;
	}

	public void Invoke(T1 arg1, T2 arg2)
	{
		handlers(arg1, arg2);
	}
}
