/*
 * Button wrapper that caches the UIImageButton on its object after the base button setup and can
 * switch the button's image.
 */
using System;
using UnityEngine;



public class UIObjectImageButton : UIObjectButtonBase
{
	protected UIImageButton _button;
	
	
	
#region Constructor & Destructor
	public UIObjectImageButton(string name, GameObject gameObject, UIBase parent) : base(name, gameObject, parent)
	{
   	}
#endregion




#region Proteced & Public Func
	public override void InitUI()
	{
  		base.InitUI();
		
		_button = Object.GetComponent<UIImageButton>();
	}
	
	
	protected override void DeInitUI()
	{
		_button = null;
		
		base.DeInitUI();
	}
	
	
	public UIImageButton Button
	{
		get{return _button;}
	}
	
	
	/// <summary>
	/// Assigns the same sprite to the target and to the normal, hover and pressed states, so
	/// hovering or pressing keeps this image.
	/// </summary>
	public void SetSprite(string spriteName)
	{
		_button.target.spriteName = spriteName;
		_button.normalSprite = spriteName;
    	_button.hoverSprite = spriteName;
    	_button.pressedSprite = spriteName;
	}
#endregion
}
