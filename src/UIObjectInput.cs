/*
 * Wraps an NGUI text input. Text reads and writes the input's value rather than a label's text,
 * and the selection, tab target and line-limit properties pass straight through to the UIInput.
 */
using System;
using UnityEngine;



public class UIObjectInput : UIObjectLabel
{
	protected UIInput _input;
	
	
#region Property
	public UICallbackInput CallbackInput
	{
		get{return (UICallbackInput)_callback;}
	}

	
	public UIInput Input
	{
		get{return _input;}
	}
    
    
	public bool Selected
	{
		get {return _input.isSelected;}
        set {_input.isSelected = value;}
	}
	
	
	public override string Text
	{
        get{return _input.value;}
        set{_input.value = value;}
	}
		

	public GameObject SelectOnTab
	{
        get{return _input.selectOnTab;}
        set{_input.selectOnTab = value;}
	}
	

	public int MaxLineCount
	{
        get{return _input.label.maxLineCount;}
        set{_input.label.maxLineCount = value;}
	}
#endregion




#region Constructor & Destructor
	public UIObjectInput(string name, GameObject gameObject, UIBase parent) : base(name, gameObject)
	{		
		// Adds a UICallbackInput instead of the plain callback; CallbackInput casts back to that
		// type.
		_callback = gameObject.AddComponent<UICallbackInput>();
		_callback.UIObject = this;
		_parent = parent;	
   	}
#endregion




#region Proteced & Public Func
	public override void InitUI()
	{
		_input = Object.GetComponent<UIInput>();
		
		// With a UIInput present, submitting the input calls the callback's OnSubmit.
		if(_input != null)
		{
			UICallbackInput tar = this.GetCallback<UICallbackInput>();
			
			EventDelegate ed = new EventDelegate(tar.OnSubmit);
			ed.target = tar;
			_input.onSubmit.Add(ed);
		}
		
		// As in the button base, keeps a label only when exactly one exists on the object and
		// below it.
		UILabel[] labels = Object.GetComponentsInChildren<UILabel>();
		if(labels.Length == 1)
		{
			_label = labels[0];
		}
		
		_boxCollider = Object.GetComponent<BoxCollider>();		
	}
	
	
	protected override void DeInitUI()
	{
		_input = null;
		
		base.DeInitUI();
	}	
#endregion
}
