/*
 * Button wrapper built on the label wrapper that adds a UIPlaySound and exposes its clip and
 * trigger as properties. Those properties read through _playsound, so they need InitUI to have
 * found one.
 */
using System;
using UnityEngine;



public class UIObjectButtonBase : UIObjectLabel
{
	protected UIPlaySound _playsound;
	
	
#region Property
	public UIPlaySound PlaySound
	{
		get{return _playsound;}
	}
	
	public AudioClip AudioClip
	{
		get{return _playsound.audioClip;}
		set{_playsound.audioClip = value;}							
	}
				
	public UIPlaySound.Trigger Trigger
	{
		get{return _playsound.trigger;}
    	set{_playsound.trigger = value;}							
	}
#endregion




#region Constructor & Destructor
	protected UIObjectButtonBase(string name, GameObject gameObject) : base(name, gameObject)
	{		
   	}
   	
   	
	/// <summary>
	/// Goes through the label constructor chain, then adds the callback component itself.
	/// </summary>
	public UIObjectButtonBase(string name, GameObject gameObject, UIBase parent) : base(name, gameObject)
	{		
		_callback = gameObject.AddComponent<UICallbackBase>();
		_callback.UIObject = this;
		_parent = parent;
   	}
#endregion




#region Proteced & Public Func
	public override void InitUI()
	{
  		_playsound = Object.GetComponent<UIPlaySound>();
  		
  		UILabel[] labels = Object.GetComponentsInChildren<UILabel>();
		// GetComponentsInChildren includes the object itself; with zero or several labels, _label
		// stays null.
		if(labels.Length == 1)
		{
			_label = labels[0];
		}
		
		_boxCollider = Object.GetComponent<BoxCollider>();		
	}
	
	
	protected override void DeInitUI()
	{	
		_playsound = null;
		
		base.DeInitUI();
	}	
#endregion
}
