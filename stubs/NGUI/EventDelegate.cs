// Stand-in for NGUI's EventDelegate: a callback kept in widgets' event lists.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Wraps a Callback; two are equal when they call the same method on the same object.
/// </summary>
public class EventDelegate
{
	public delegate void Callback();

	public MonoBehaviour target;
	Callback mCallback;

	public EventDelegate(Callback call)
	{
		mCallback = call;
	}

	public override bool Equals(object obj)
	{
		EventDelegate other = obj as EventDelegate;
		return other != null && other.mCallback == mCallback;
	}

	public override int GetHashCode()
	{
		return mCallback.GetHashCode();
	}

	/// <summary>
	/// Adds the callback unless the list already holds it.
	/// </summary>
	public static void Add(List<EventDelegate> list, Callback callback)
	{
		EventDelegate del = new EventDelegate(callback);
		if (!list.Contains(del)) list.Add(del);
	}

	public static void Set(List<EventDelegate> list, Callback callback)
	{
		list.Clear();
		Add(list, callback);
	}

	/// <summary>
	/// Runs a snapshot of the list, so callbacks may add or remove delegates.
	/// </summary>
	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate del in list.ToArray()) del.mCallback();
	}
}
