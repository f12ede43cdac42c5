// Stand-in for NGUI's EventDelegate: a callback kept in a widget's list and run when the widget fires.
using System.Collections.Generic;

public class EventDelegate
{
	public delegate void Callback();

	private Callback callback;

	public EventDelegate(Callback callback)
	{
		this.callback = callback;
	}

	public static void Add(List<EventDelegate> list, Callback callback)
	{
		list.Add(new EventDelegate(callback));
	}

	public static void Remove(List<EventDelegate> list, Callback callback)
	{
		list.RemoveAll(d => d.callback == callback);
	}

	public static void Execute(List<EventDelegate> list)
	{
		foreach(EventDelegate d in list.ToArray())
			d.callback();
	}
}
