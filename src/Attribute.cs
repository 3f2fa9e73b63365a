/*
 * Holds one value of type T and notifies listeners with the old and new value whenever SetValue
 * changes it.
 */
using System.Collections.Generic;

public class Attribute<T>
{
	public delegate void EventValueChanged(T preVal, T newVal);
	public EventValueChanged onValueChanged;

	private string name;
	private T curVal;
	private T preVal;
	
	public T CurVal
	{
		get { return curVal; }
	}
	
	public T PreVal
	{
		get { return preVal; }
	}
	
	public List<object> listListner = new List<object>();

	public void AddListener(EventValueChanged callback)
	{
		onValueChanged += callback;
	}
	
	public void DelListener(EventValueChanged callback)
	{
		onValueChanged -= callback;
	}
	
	public void SetValue(T newVal)
	{		
        // The default comparer also takes a null curVal, as a reference type starts.
        if (EqualityComparer<T>.Default.Equals(curVal, newVal))
        {
            return;
        }

		// Example: with curVal 3, SetValue(5) gives preVal 3 and curVal 5 and calls listeners with
		// (3, 5); a second SetValue(5) returns early and preVal stays 3.
		preVal = curVal;		
		curVal = newVal;
		
		if (onValueChanged != null)
			onValueChanged(preVal, curVal);
	}
}
