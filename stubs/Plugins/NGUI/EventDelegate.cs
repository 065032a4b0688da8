// Stand-in for NGUI's EventDelegate: a callback kept in a list (onClick, onFinished, onChange…) and run by Execute.
using System.Collections.Generic;

public class EventDelegate
{
	public delegate void Callback();

	private Callback mCallback;

	// A one-shot delegate is removed from its list after it has run once.
	private bool mOneShot;

	public EventDelegate(Callback call)
	{
		mCallback = call;
	}

	public void Execute()
	{
		if (mCallback != null)
		{
			mCallback();
		}
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		return Add(list, callback, false);
	}

	/// <summary>
	/// Adds the callback unless the list already holds it; the list's entry is returned.
	/// </summary>
	public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
	{
		if (list == null || callback == null)
		{
			return null;
		}
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i] != null && list[i].mCallback == callback)
			{
				return list[i];
			}
		}
		EventDelegate del = new EventDelegate(callback);
		del.mOneShot = oneShot;
		list.Add(del);
		return del;
	}

	/// <summary>
	/// Runs every delegate of the list in order (a copy, so callbacks may change the list) and drops
	/// the one-shot ones.
	/// </summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null || list.Count == 0)
		{
			return;
		}
		EventDelegate[] copy = list.ToArray();
		for (int i = 0; i < copy.Length; i++)
		{
			EventDelegate del = copy[i];
			if (del == null)
			{
				continue;
			}
			if (del.mOneShot)
			{
				list.Remove(del);
			}
			del.Execute();
		}
	}
}
