/*
 * Button wrapper that runs the base button setup (sound, single label, collider) and then caches
 * the UIButton component on the same object.
 */
using System;
using UnityEngine;



public class UIObjectButton : UIObjectButtonBase
{
	protected UIButton _button;
	
	
#region Property
	public UIButton Button
	{
		get{return _button;}
	}
#endregion




#region Constructor & Destructor
	public UIObjectButton(string name, GameObject gameObject, UIBase parent) : base(name, gameObject, parent)
	{
   	}
#endregion




#region Proteced & Public Func
	public override void InitUI()
	{
  		base.InitUI();
		
		_button = Object.GetComponent<UIButton>();
	}
	
	
	protected override void DeInitUI()
	{		
		_button = null;
		
		base.DeInitUI();
	}	
#endregion
}
